/*
 * Shows the message list and a field for sending a message. OnViewCreated starts a repeating
 * 10-second timer that calls getMessages and reads the stored user. With a stored user it wires
 * SendButtonPressed; without one, each attempt to type or send raises a login alert instead.
 * getMessages and SendButtonPressed make their network calls on pool threads through Task.Run and
 * hand list updates back through RunOnUiThread. Both write the shared messages field; the adapter
 * is created once and afterwards only refreshed with SetItems. OnPause and OnResume stop and
 * restart the timer.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuaviMex;
using QuaviMex.Objects;
using PrilaTra.Droid.Adapters;
using PrilaTra.Droid.Helpers;
using PrilaTra.Models;
using PrilaTra.Repositories;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrilaTra.Droid.Fragments
{
    public class MessagesFragment : BaseFragment
    {
        EditText inputTextField;

        MessagesAdapter messagesAdapter;
        ListView listView;

        User user;
        List<PrilaTra.Models.Message> messages;
        Button sendButton;

        /// <summary>
        /// Calls getMessages every 10000 ms while it runs. It is created in OnViewCreated, stopped
        /// in OnPause and started again in OnResume.
        /// </summary>
        Timer activationTimer;

        #region Getter Methods

        public override string PageTitle
        {
            get { return "BERICHTEN"; }
        }

        public override bool HasMenuButton
        {
            get { return true; }
        }

        public override GenericColor ToolbarColor
        {
            get { return ConfigSettings.DarkGreyColor; }
        }

        #endregion

        #region Creation

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Stops, disposes and clears the timer only when it exists and is running; a timer that is
        /// stopped is left as it is.
        /// </summary>
        public void DisposeTimer()
        {
            if (activationTimer != null)
            {
                if (activationTimer.Enabled)
                {
                    activationTimer.Stop();
                    activationTimer.Dispose();
                    activationTimer = null;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_messages, container, false);

            listView = view.FindViewById<ListView>(Resource.Id.lv_messages);
            inputTextField = view.FindViewById<EditText>(Resource.Id.et_message);
            sendButton = view.FindViewById<Button>(Resource.Id.btn_send);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if (View is null)
                return;

            MainActivity.Instance.ShowProgressDialog();

            // A running timer from an earlier OnViewCreated is disposed before a new one takes its
            // place.
            DisposeTimer();
            // Elapsed fires on a thread-pool thread, which is why getMessages moves its list
            // updates onto the UI thread.
            activationTimer = new Timer(10000);
            activationTimer.Elapsed += new ElapsedEventHandler((sender, e) =>
            {
                getMessages();
            });
            activationTimer.AutoReset = true;
            activationTimer.Start();

            // A null user means no login is stored. The send path needs the user's names and ID,
            // so it is wired only when a user exists.
            user = UserRepository.Instance.getUser();

            if (user is null)
            {
                sendButton.Enabled = false;
                inputTextField.Clickable = true;
                // The same login alert comes from three places: a click on the input row, focus on
                // the text field and the send button. Focus is cleared so that the next tap on the
                // field gains focus again and raises the alert again.
                View.FindViewById<LinearLayout>(Resource.Id.ll_inputField).Click += (sender, e) => {
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), "Je moet ingelogd zijn om berichten naar de studio te kunnen sturen", "Ok", null, null, null);
                    inputTextField.ClearFocus();
                };

                inputTextField.FocusChange += new System.EventHandler<View.FocusChangeEventArgs>((sender, e) =>
                {
                    if (e.HasFocus)
                    {
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), "Je moet ingelogd zijn om berichten naar de studio te kunnen sturen", "Ok", null, null, null);
                        inputTextField.ClearFocus();
                    }
                });

                sendButton.Click += (sender, e) =>
                {
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), "Je moet ingelogd zijn om berichten naar de studio te kunnen sturen", "Ok", null, null, null);
                };
            } else
            {
                sendButton.Click += SendButtonPressed;
            }

            // The first fetch runs at once instead of waiting 10 seconds for the timer, and its
            // first success builds the adapter and hides the progress dialog shown above.
            getMessages();
        }
        #endregion

        public override void OnPause()
        {
            base.OnPause();
            // Stops polling while the fragment is paused; the null check covers a pause before
            // OnViewCreated created the timer.
            activationTimer?.Stop();
        }

        public override void OnResume()
        {
            base.OnResume();
            activationTimer?.Start();
        }

        /// <summary>
        /// Empty text is ignored and sends no request. The post returns the updated list, which
        /// replaces messages and the adapter's items.
        /// </summary>
        void SendButtonPressed(object sender, EventArgs e)
        {
            var text = inputTextField.Text;

            if (string.IsNullOrEmpty(text))
                return;

            MainActivity.Instance.ShowProgressDialog();

            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    List<PrilaTra.Models.Message> mes = await APIRepository.Instance.PostMessages(user.first_name + " " + user.last_name, user.ID.ToString(), text);
                    // A post the server refused, or that failed, gives null: the catch answers it.
                    messages = mes ?? throw new InvalidOperationException("Het bericht is niet geplaatst");

                    MainActivity.Instance.RunOnUiThread(() =>
                    {
                        messagesAdapter.SetItems(messages);

                        inputTextField.Text = "";

                        MainActivity.Instance.HideKeyboard();
                        MainActivity.Instance.HideProgressDialog();

                        // Scrolls to the newest entry; with 12 messages this is SetSelection(11).
                        listView.SetSelection(messages.Count - 1);
                    });
                } catch (Exception ex)
                {
                    // On failure the alert is shown, the progress dialog hidden and the typed text
                    // kept.
                    MainActivity.Instance.RunOnUiThread(() => {
                        MainActivity.Instance.HideProgressDialog();
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_alert_unknown), "Ok", null, null, null);
                    });
                }
            });
        }

        /// <summary>
        /// Runs two independent steps on a pool thread. It refreshes user from the server, and that
        /// step's failures are swallowed so the message fetch still runs; it then fetches the
        /// messages. With no stored user, getUser().ID throws, and the empty catch goes on to the
        /// fetch.
        /// </summary>
        void getMessages()
        {
            Console.WriteLine("GetMessages");
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    Newtonsoft.Json.Linq.JObject res = await APIRepository.Instance.GetUser(UserRepository.Instance.getUser().ID);

                    if (res["user"] is null)
                    {
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_alert_unknown), "Ok", null, null, null);
                        return;
                    }
                    user = res["user"].ToObject<User>();
                } catch (Exception)
                {
                }

                try
                {
                    messages = await APIRepository.Instance.GetMessages();

                    MainActivity.Instance.RunOnUiThread(() =>
                    {
                        // The first successful fetch creates and attaches the adapter, scrolls to
                        // the newest entry and hides the progress dialog. Later timer ticks only
                        // swap the items.
                        if (messagesAdapter is null)
                        {
                            messagesAdapter = new MessagesAdapter(MainActivity.Instance, messages);
                            listView.Adapter = messagesAdapter;
                            listView.SetSelection(messages.Count - 1);
                            MainActivity.Instance.HideProgressDialog();
                        }
                        else
                            messagesAdapter.SetItems(messages);
                    });
                }
                catch (Exception e)
                {
                    // A failed fetch hides the progress dialog, so the first load does not leave
                    // it showing; the list keeps the items it already had.
                    Console.WriteLine(e.Message);
                    MainActivity.Instance.RunOnUiThread(() =>
                    {
                        MainActivity.Instance.HideProgressDialog();
                    });
                }
            });
        }
    }
}
