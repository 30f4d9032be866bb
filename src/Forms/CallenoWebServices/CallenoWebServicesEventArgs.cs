/*
 * Each class hands the outcome of one asynchronous web service call to its completion handler. The
 * constructor keeps the reply's results array and passes the error, cancellation flag and user
 * state to AsyncCompletedEventArgs. Result first calls RaiseExceptionIfNecessary, so a failed or
 * cancelled call throws there instead of reading results. Otherwise Result casts element 0 to that
 * call's return type.
 */
namespace Calleno.OpenCNC.Forms.CallenoWebServices
{
    /// <remarks/>
    public partial class get_ControllerConnectionStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The reply values in order; only element 0 is ever read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly creates these; the array is kept by reference.
        /// </summary>
        internal get_ControllerConnectionStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public int Result
        {
            get
            {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled.
                this.RaiseExceptionIfNecessary();
                // An unboxing cast: a null element throws NullReferenceException and a non-int
                // element throws InvalidCastException.
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class getStationListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal getStationListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A reference cast, so a null element gives a null array rather than an exception.
                return ((string[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class getCncStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCncStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public CallenoWebServicesCE.CncState Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Throws InvalidCastException if the element is not a CncState.
                return ((CallenoWebServicesCE.CncState)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class getPartCncStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal getPartCncStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public long[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Reference cast to long[]; no copy is made, so the caller shares the array with
                // this object.
                return ((long[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class get_ControllerCounterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal get_ControllerCounterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public CallenoWebServicesCE.CncTimerCounter[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The array object stored in results is returned as is, not copied.
                return ((CallenoWebServicesCE.CncTimerCounter[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class get_ControllerABitsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal get_ControllerABitsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public int[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Identical to the C bits class except for the type name; both return int[] from
                // element 0.
                return ((int[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class get_ControllerCBitsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal get_ControllerCBitsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public int[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Same cast as the A bits result, on its own results array.
                return ((int[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class getRequestListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal getRequestListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public CallenoWebServicesCE.Request[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null element yields null, and the handler must allow for it.
                return ((CallenoWebServicesCE.Request[])(this.results[0]));
            }
        }
    }
}
