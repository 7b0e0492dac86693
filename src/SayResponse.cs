/*
 * Holds the status and message of a reply in two read-write properties backed by private fields;
 * the constructor sets both.
 */
namespace Speech
{
    /// <summary>
    /// Reply of the say routes, sent as JSON: {"Status":"ok","Message":""}.
    /// </summary>
    public class SayResponse
    {
        private string _status;
        private string _message;

        /// <summary>
        /// Takes status then message and checks neither, so null is stored as given.
        /// </summary>
        public SayResponse(string Status, string Message)
        {
            _status=Status;
            _message=Message;
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status=value;
            }
        }
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message=value;
            }
        }
    }
}
