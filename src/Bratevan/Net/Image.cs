using System;
using System.Collections.Generic;
using System.Net;

namespace Bratevan.Net
{
    public static class Image
    {
        public static Queue<Action<byte[]>> onCompleteMethods = new();
        private static WebClient webClient = new();

        /// <summary>
        /// Download an image asynchronously and then call the onCompleteMethod-Action when done.
        /// </summary>
        public static void Download(string url, Action<byte[]> onCompleteMethod)
        {
            //Queue up new methods as they get requested for whenever it's time.
            onCompleteMethods.Enqueue(onCompleteMethod);
            webClient.DownloadDataCompleted -= OnDownloadFinish;
            webClient.DownloadDataCompleted += OnDownloadFinish;
            webClient.DownloadDataAsync(new(url));
        }

        /// <summary>
        /// Method to be triggered when Download completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnDownloadFinish(object sender, DownloadDataCompletedEventArgs e)
        {
            //Grab the next item on que.
            var action = onCompleteMethods.Dequeue();

            //Skip the callback if an error was encountered.
            if (e.Error != null)
                return;

            //Invoke the waiting callback.
            action.Invoke(e.Result);
        }
    }
}
