using System;
using Android.Content;

namespace PrilaTra.Droid.Helpers
{
    /// <summary>
    /// Hands the stream title that StreamingBackgroundService broadcasts to its action.
    /// </summary>
    public class MetaDataReceiver : BroadcastReceiver
    {
        public static readonly string ExtraMetaData = "metadata";

        private Action<string> action;

        public MetaDataReceiver(Action<string> action)
        {
            this.action = action;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            action?.Invoke(intent.GetStringExtra(ExtraMetaData));
        }
    }
}
