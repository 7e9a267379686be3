/*
 * Shows seven image slots that each switch from a placeholder to a found image when a beacon with
 * a matching ID is reported. When the view is created, the slots get placeholders, the fragment
 * subscribes to the application's BeaconFound event, and beacons already saved in BeaconRepository
 * are replayed through the same handler. The beacon passed to the constructor, if any, is handled
 * last. Every beacon that reaches the handler is marked Seen and saved again, so replays re-save
 * beacons that are already stored. OnDestroyView removes the subscription that OnCreateView adds.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using PrilaTra.Droid.Helpers;
using PrilaTra.Repositories;
using PrilaTra.Store.Models;

namespace PrilaTra.Droid.Fragments
{
    public class BeaconFragment : BaseFragment
    {
        /// <summary>
        /// Beacon handed over at construction and handled once the view exists; it is null when the
        /// platform recreates the fragment through the parameterless constructor.
        /// </summary>
        private Beacon beacon;

        public override string PageTitle => ("Zoek de 💎").ToUpper();

        public BeaconFragment(Beacon beacon = null)
        {
            this.beacon = beacon;
        }

        /// <summary>
        /// For the platform, which recreates a fragment through its parameterless constructor.
        /// </summary>
        public BeaconFragment() : this(null)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Slots one to seven in layout order; they are found again on every OnCreateView, so the
        /// handler always writes to the current view's images.
        /// </summary>
        ImageView iv1, iv2, iv3, iv4, iv5, iv6, iv7;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_beacon, container, false);

            iv1 = view.FindViewById<ImageView>(Resource.Id.iv_7_1);
            iv2 = view.FindViewById<ImageView>(Resource.Id.iv_7_2);
            iv3 = view.FindViewById<ImageView>(Resource.Id.iv_7_3);
            iv4 = view.FindViewById<ImageView>(Resource.Id.iv_7_4);
            iv5 = view.FindViewById<ImageView>(Resource.Id.iv_7_5);
            iv6 = view.FindViewById<ImageView>(Resource.Id.iv_7_6);
            iv7 = view.FindViewById<ImageView>(Resource.Id.iv_7_7);

            // The unfound state is a translucent black fill (alpha 85 of 255) inside the blue
            // border; the found state in Handle_BeaconFound keeps the same border but uses a white
            // fill.
            iv1.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv2.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv3.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv4.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv5.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv6.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
            iv7.Background = Droid.Helpers.FontHelper.GetBorder(new Android.Graphics.Color(0, 0, 0, 85), 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);

            iv1.SetImageResource(Resource.Drawable.placeholder_7_1);
            iv2.SetImageResource(Resource.Drawable.placeholder_7_2);
            iv3.SetImageResource(Resource.Drawable.placeholder_7_3);
            iv4.SetImageResource(Resource.Drawable.placeholder_7_4);
            iv5.SetImageResource(Resource.Drawable.placeholder_7_5);
            iv6.SetImageResource(Resource.Drawable.placeholder_7_6);
            iv7.SetImageResource(Resource.Drawable.placeholder_7_7);

            ((MainApplication)Activity.Application).BeaconFound -=
            Handle_BeaconFound;
            ((MainApplication)Activity.Application).BeaconFound +=
            Handle_BeaconFound;

            // Runs after the event subscription above, which removes the handler before adding it
            // so that only one subscription exists; the replay restores slots that were found in
            // earlier sessions.
            setImageViews();

            view.FindViewById<TextView>(Resource.Id.tv_text).Text = "Meld je aan bij de Family7 stand, " +
                "neem de schatkaart mee en ga op zoek naar de 7💎. Zodra je bij een 💎 in de buurt komt krijg je een vraag te zien in een van de 7 vakjes.\n" +
                "Beantwoord deze vraag en ga door naar de volgende 💎.\n" +
                "Zodra je alle 7 gevonden hebt ga je terug naar de Family7 stand en ontvang je prijsje, daarnaast maak je kans op gratis kaarten voor het concert van MSNK!! (Make Some Noise Kids) \nVeel plezier!!";

            // Handled after the replay, so a beacon that is passed in and not yet saved still
            // lights its slot and is then stored.
            if (this.beacon != null)
            {
                Handle_BeaconFound(this, this.beacon);
            }
            return view;
        }

        public override void OnDestroyView()
        {
            ((MainApplication)Activity.Application).BeaconFound -= Handle_BeaconFound;
            base.OnDestroyView();
        }

        /// <summary>
        /// Maps beacon IDs 12, 23, 34, 45, 56, 67 and 78 to slots one to seven; for example, ID 45
        /// fills iv4 with _7_4 and a white background. Any other ID changes no slot but still falls
        /// through to the marking and saving below.
        /// </summary>
        private void Handle_BeaconFound(object sender, Beacon foundBeacon)
        {
            switch (foundBeacon.ID)
            {
                case 12:
                    iv1.SetImageResource(Resource.Drawable._7_1);
                    iv1.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 23:
                    iv2.SetImageResource(Resource.Drawable._7_2);
                    iv2.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 34:
                    iv3.SetImageResource(Resource.Drawable._7_3);
                    iv3.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 45:
                    iv4.SetImageResource(Resource.Drawable._7_4);
                    iv4.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 56:
                    iv5.SetImageResource(Resource.Drawable._7_5);
                    iv5.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 67:
                    iv6.SetImageResource(Resource.Drawable._7_6);
                    iv6.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
                case 78:
                    iv7.SetImageResource(Resource.Drawable._7_7);
                    iv7.Background = Droid.Helpers.FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5);
                    break;
            }
            // Marks the beacon Seen even when it came from the saved list, then stores it through
            // the repository singleton.
            foundBeacon.Seen = true;
            BeaconRepository.Instance.SaveFoundBeacon(foundBeacon);
        }

        private void setImageViews()
        {
            // Each saved beacon goes through Handle_BeaconFound, so the slots are restored and
            // every one is saved once more.
            List<Beacon> foundBeacons = BeaconRepository.Instance.GetFoundBeacons();
            foundBeacons.ForEach(foundBeacon =>
            {
                Handle_BeaconFound(this, foundBeacon);
            });
        }
    }
}
