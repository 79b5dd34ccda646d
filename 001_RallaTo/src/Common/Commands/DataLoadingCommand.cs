/*
 * Downloads the body at a URL into a byte array, trying up to three times before completing. A
 * request is started with BeginGetResponse, and its result is handled through Stage.addEvent; a
 * failed start or a failed or unreadable response leads to another attempt. The command completes
 * on failure too, so listeners should read success, which is true only when data was filled.
 */
using System;
using System.IO;
using System.Net;
using RallaTo.Common.Logging;
using RallaTo.Display;

namespace RallaTo.Common.Commands
{
    public class DataLoadingCommand : AsyncCommandBase
    {
        private static readonly Logger _logger = Logger.create<DataLoadingCommand>();
        private const int MAX_ATTEMPTS = 3;

        private readonly string _url;
        private int _attemptNum;
        private HttpWebRequest _webRequest;

        public DataLoadingCommand(string url)
        {
            _url = url;
        }

        public byte[] data { get; private set; }

        protected override void onExecute()
        {
            sendRequest();
        }

        protected override void onCancel()
        {
            if (_webRequest == null)
            {
                return;
            }

            try
            {
                _webRequest.Abort();
            }
            catch (Exception exc)
            {
                _logger.error(exc.Message);
            }
            finally
            {
                _webRequest = null;
            }
        }

        private void sendRequest()
        {
            _attemptNum++;
            try
            {
                _webRequest = WebRequest.CreateHttp(_url);
                // The request itself is passed as the async state, so onResponse ends the same
                // request even after onCancel has cleared _webRequest.
                _webRequest.BeginGetResponse(result => Stage.addEvent(() => onResponse(result)), _webRequest);
            }
            catch (Exception exc)
            {
                _logger.error(exc.Message);
                _webRequest = null;
                // Attempts count from 1: after the third failed start _attemptNum is 3, not below
                // 3, so the command completes with data still null.
                if (_attemptNum < MAX_ATTEMPTS) sendRequest();
                else complete();
            }
        }

        private void onResponse(IAsyncResult asyncResult)
        {
            // A response that arrives after cancel is ignored and does not complete the command.
            if (isCanceled)
            {
                return;
            }

            try
            {
                var webRequest = (HttpWebRequest) asyncResult.AsyncState;
                using (var response = (HttpWebResponse) webRequest.EndGetResponse(asyncResult))
                using (var stream = response.GetResponseStream())
                {
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    data = memoryStream.ToArray();
                }
            }
            catch (Exception exc)
            {
                _logger.error(exc.Message);
            }

            if (data == null && _attemptNum < MAX_ATTEMPTS)
            {
                sendRequest();
            }
            else
            {
                complete();
            }
        }

        public bool success => data != null;
    }
}
