/*
 * Runs a RestSharp request on a BackgroundWorker and handles the result through Stage.addEvent
 * rather than on the worker thread. handleResponse returns early if the command was cancelled. A
 * status outside 200–299 is an error. Otherwise only ResponseStatus.Completed counts as success.
 * After complete() it raises successEvent or errorEvent. Listeners attach through onSuccess and
 * onError, which can be chained. The timeout is read in onExecute, so it must be set before the
 * command runs.
 */
using System;
using System.ComponentModel;
using RallaTo.Common.Commands;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RestSharp;


namespace Lightomania.Utils
{

    public class WebRequestCommand : AsyncCommandBase
    {
        /// <summary>
        /// In milliseconds, as RestSharp's Timeout is, so 15*1000 is 15 seconds. Each instance
        /// copies it when constructed, so changing it affects only commands created afterwards.
        /// </summary>
        public static int defaultTimeout = 15*1000;

        //--------------------------------------------------------------------------
        // CONST
        //--------------------------------------------------------------------------

        private static readonly Logger _logger = Logger.create<WebRequestCommand>();

        //--------------------------------------------------------------------------
        // EVENTS
        //--------------------------------------------------------------------------
        public event Action<WebRequestCommand> successEvent;
        /// <summary>
        /// Raised both for non-2xx status codes and for 2xx responses whose ResponseStatus is not
        /// Completed.
        /// </summary>
        public event Action<WebRequestCommand> errorEvent;


        //--------------------------------------------------------------------------
        // VARIABLES
        //--------------------------------------------------------------------------
        private readonly RestRequest _request;
        /// <summary>
        /// Each command builds its own client from the base URL given to the constructor.
        /// </summary>
        private readonly RestClient _client;
        private string _errorMessage;
        private bool _isSuccessful;
        /// <summary>
        /// Assigned on the worker thread just before handleResponse is queued, and read through the
        /// response property.
        /// </summary>
        private IRestResponse _response;
        private int _timeout = defaultTimeout;
        

        //--------------------------------------------------------------------------
        // CONSTRUCTOR
        //--------------------------------------------------------------------------

        public WebRequestCommand( string baseUrl, RestRequest request )
        {
            _request = request;

            _client = new RestClient(baseUrl);
        }


        //--------------------------------------------------------------------------
        // API
        //--------------------------------------------------------------------------
        protected override void onExecute()
        {
            _logger.debugFormat("request: {0}", _request.Resource);

            // The timeout is applied only here, so changing timeout after execution has started
            // does not affect this request.
            _client.Timeout = _timeout;

            var bg = new BackgroundWorker();                  
         
            bg.DoWork += (sender, e) =>
            {
                // Execute blocks, which is why it runs inside DoWork rather than in onExecute
                // itself.
                _response = _client.Execute(_request);              

                // Hands handling to Stage.addEvent instead of running it on the worker thread.
                Stage.addEvent(()=> handleResponse());
            };
            bg.RunWorkerAsync();

        }

        private void handleResponse()
        {
            // A cancelled command returns here without calling complete() and without raising
            // either event.
            if (executionState == ExecutionState.CANCELED) return;

            var statusCode = ( int )response.StatusCode;

            _logger.debugFormat( "response: {0}", _request.Resource );

            // For example, 204 passes this check, while 301, 404 or a status of 0 go to the error
            // branch.
            if ( statusCode < 200 || statusCode > 299 ) {
                _logger.errorFormat("{0}: {1}", statusCode, response.StatusDescription);

                // A 404 is replaced by fixed text. Other codes pass the body as the message. A
                // null body falls back to response.ErrorMessage in handleError.
                var content = statusCode == 404 ? "resource not found" : response.Content;

                handleError( response, content );
                // complete() runs before the event, so listeners see a finished command.
                complete();
                EventUtil.dispatch( errorEvent, this );
                return;
            }
            _logger.debugFormat("{0}: {1}", statusCode, response.StatusDescription);

            // This is reached only for 2xx codes. A 2xx with any status other than Completed is
            // still recorded as an error.
            switch( response.ResponseStatus ) {
                case ResponseStatus.None:
                    handleError(response, "None");
                    break;
                case ResponseStatus.Completed:
                    handleResult();
                    break;
                case ResponseStatus.Error:
                    handleError(response, response.ErrorMessage);
                    break;
                case ResponseStatus.TimedOut:
                    handleError(response, "TimedOut");
                    break;
                case ResponseStatus.Aborted:
                    handleError(response, "Aborted");
                    break;
                default:
                    // An unlisted status throws here, before complete() and before either event is
                    // raised.
                    throw new ArgumentOutOfRangeException();
            }

            complete();            

            // _isSuccessful starts false and is set true only by handleResult, so every path
            // except Completed dispatches errorEvent.
            if( isSuccessful ){
                EventUtil.dispatch( successEvent, this );
            } else {
                EventUtil.dispatch( errorEvent, this );
            }            	

        }


        /// <summary>
        /// Returns this, so calls can be chained. Repeated calls add further handlers rather than
        /// replacing earlier ones.
        /// </summary>
        public WebRequestCommand onSuccess( Action<WebRequestCommand> action ){
            successEvent += action;

            return this;
        }

        public WebRequestCommand onError( Action<WebRequestCommand> action ){
            errorEvent += action;

            return this;
        }

        private void handleResult()
        {
            _isSuccessful = true;
        }

        /// <summary>
        /// Protected, so subclasses can mark the command failed and record the message shown by
        /// errorMessage.
        /// </summary>
        protected void handleError( string message ){
            _isSuccessful = false;
            _errorMessage = message;

            _logger.errorFormat( "{0}", message );       
        }

        protected void handleError( IRestResponse response, string message = null ){
            // An explicit message wins. When it is null, the response's own ErrorMessage is used.
            handleError( message ?? response.ErrorMessage );
        }


        //--------------------------------------------------------------------------
        // GETTER/SETTER
        //--------------------------------------------------------------------------

        public object getUrl(){
            // Combines the client's base URL with the request's resource and parameters, and
            // returns the string typed as object.
            return _client.BuildUri( _request ).ToString();
        }		

        public bool isSuccessful {
            get { return _isSuccessful; }
        }

        public string errorMessage {
            get { return _errorMessage; }
        }

        public int timeout {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public IRestResponse response {
            get { return _response; }
        }
    }
	
}
