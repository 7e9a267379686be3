/*
 * Validates a set of form fields and marks the EditTexts that fail. Each FormField holds a value,
 * its rules (required, type, minimum and maximum length) and optionally its EditText.
 * FormHelper.Validate walks the array, adds one message per broken rule to the shared
 * ErrorMessageBag and sets HasError. It then switches flagged EditTexts to the ErrorDrawable
 * background. The context passed in must be an Activity, because Validate casts it to post UI
 * work.
 */
using Android.Content;
using Android.Widget;
using PrilaTra.Repositories;
using System.Diagnostics;
using System.Text.RegularExpressions;
using static PrilaTra.Droid.Helpers.FormField;

namespace PrilaTra.Droid.Helpers
{
    public class FormField
    {
        public string value;
        public string FieldName;
        public FormFieldType FieldType;
        public bool Required;
        public EditText editText;
        public int MaxLength;
        public int MinLength;
        public bool HasError;

        public FormField(string fieldName, string value, bool required, FormFieldType type = FormFieldType.none)
        {
            this.FieldName = fieldName;
            this.value = value;
            this.Required = required;
            this.FieldType = type;
        }

        public FormField(string fieldName, EditText editText, bool required, FormFieldType type = FormFieldType.none)
        {
            this.FieldName = fieldName;
            this.editText = editText;
            // The value is copied from the EditText only here. Text typed later is not seen by
            // Validate unless value is updated.
            this.value = editText.Text;
            this.Required = required;
            this.FieldType = type;
        }

        public enum FormFieldType
        {
            none,
            email,
            number,
            decimalNumber
        }
    }

    public class FormHelper
    {
        private ErrorMessageBag bag;
        public FormField[] fields;
        private bool HasDrawables;
        /// <summary>
        /// Drawable resource ids. Left at 0, the matching background change is skipped.
        /// </summary>
        public int ErrorDrawable = 0;
        public int DefaultDrawable = 0;
        private Context context;

        public FormHelper(Context context, ErrorMessageBag bag, FormField[] fields)
        {
            this.context = context;
            this.bag = bag;
            this.fields = fields;
        }

        /// <summary>
        /// Only fields that have an EditText and HasError set get the error background.
        /// </summary>
        public void SetErrorStates(int resourceId)
        {
            if (resourceId == 0)
            {
                return;
            }

            foreach (FormField field in fields)
            {
                if (field.editText != null)
                {
                    if (field.HasError)
                    {
                        field.editText.SetBackgroundResource(resourceId);
                    }
                }
            }
        }

        public void ClearErrorStates(int resourceId)
        {
            if (resourceId == 0)
            {
                return;
            }

            foreach(FormField field in fields)
            {
                if (field.editText != null)
                {
                    field.editText.SetBackgroundResource(resourceId);
                }
            }
        }

        /// <summary>
        /// Both UI changes go through RunOnUiThread, so Validate may be called off the UI thread.
        /// Posted actions run in order, so the reset to DefaultDrawable comes before the error
        /// backgrounds. The result is whatever bag.HasErrors reports after every field has been
        /// checked.
        /// </summary>
        public bool Validate()
        {
            ((Android.App.Activity)context).RunOnUiThread(() =>
            {
                ClearErrorStates(DefaultDrawable);
            });

            foreach (FormField field in fields)
            {
                if (field.Required && IsEmpty(field.value))
                {
                    bag.Add(field.FieldName + " is nog niet ingevuld!");
                    field.HasError = true;
                }

                // Type checks run only on non-empty values, so an optional empty field passes. A
                // required number field holding 12a fails only the type check, while a blank
                // required field fails only the required check.
                if (!IsEmpty(field.value) && field.FieldType != FormFieldType.none)
                {
                    switch (field.FieldType)
                    {
                        case FormFieldType.decimalNumber:
                            if (!IsDouble(field.value))
                            {
                                bag.Add(field.FieldName + " is geen comma getal");
                                field.HasError = true;
                            }
                            break;
                        case FormFieldType.number:
                            if (!IsNumber(field.value))
                            {
                                bag.Add(field.FieldName + " is geen geldig getal");
                                field.HasError = true;
                            }
                            break;
                        case FormFieldType.email:
                            if (!ValidateEmail(field.value))
                            {
                                bag.Add(field.FieldName + " is geen geldig emailadres");
                                field.HasError = true;
                            }
                            break;
                    }
                }

                // A MinLength or MaxLength of 0 means no limit. With MinLength 3, the value ab
                // (length 2) adds a message.
                if (!IsEmpty(field.value) && field.MinLength != 0 && field.value.Length < field.MinLength)
                {
                    bag.Add(field.FieldName + " is bevat minder dan: " + field.MinLength + " letters");
                    field.HasError = true;
                }

                if (!IsEmpty(field.value) && field.MaxLength != 0 && field.value.Length > field.MaxLength)
                {
                    bag.Add(field.FieldName + " is bevat meer dan: " + field.MaxLength + " letters");
                    field.HasError = true;
                }
            }

            if (bag.HasErrors())
            {
                ((Android.App.Activity)context).RunOnUiThread(() =>
                {
                    SetErrorStates(ErrorDrawable);
                });

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Uses the current culture and the default number styles, so whether 3,5 or 3.5 parses
        /// depends on the device locale.
        /// </summary>
        public static bool IsDouble(string value)
        {
            if (double.TryParse(value, out double x))
            {
                return true;
            }

            return false;
        }

        public static bool IsNumber(string value)
        {
            {
                // Accepts only whole numbers within long range: 42 and -7 pass, while 1.5 and
                // values beyond long's limits fail.
                if (long.TryParse(value, out long x))
                {
                    return true;
                }

                return false;
            }
        }

        public static bool ValidateEmail(string email)
        {
            Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");


            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            return regex.IsMatch(email);
        }
           
        public static bool IsEmpty(string value)
        {
            // True for null, empty and whitespace-only text. IsNullOrWhiteSpace alone already
            // covers all three cases.
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            return false;
        }
    }
}
