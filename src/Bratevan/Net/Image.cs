using System;
using System.Collections.Generic;
using System.Net;

namespace Bratevan.Net
{
    public static class Image
    {
        public static Queue<Action<byte[]>> onCompleteMethods = new();

        /// <summary>
        /// Download an image asynchronously and then call the onCompleteMethod-Action when done.
        /// </summary>
        public static void Download(string url, Action<byte[]> onCompleteMethod)
        {
            //Queue up new methods as they get requested; each download has its own client, as a client takes one at a time.
            lock (onCompleteMethods) onCompleteMethods.Enqueue(onCompleteMethod);
            WebClient webClient = new();
            webClient.DownloadDataCompleted += OnDownloadFinish;
            webClient.DownloadDataAsync(new(url), onCompleteMethod);
        }

        /// <summary>
        /// Method to be triggered when Download completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnDownloadFinish(object sender, DownloadDataCompletedEventArgs e)
        {
            //Take one item off the que; the callback is the one this download was started with.
            lock (onCompleteMethods) onCompleteMethods.Dequeue();
            var action = (Action<byte[]>)e.UserState;
            ((WebClient)sender).Dispose();

            //Skip the callback if an error was encountered.
            if (e.Error != null)
                return;

            //Invoke the waiting callback.
            action.Invoke(e.Result);
        }
    }
}
