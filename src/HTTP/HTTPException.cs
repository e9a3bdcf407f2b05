/*
 * Exception subclass that only passes its message to the base Exception.
 */
using System;

namespace HTTP {
    public class HTTPException : Exception {
        public HTTPException(string message) : base(message){

        }
    }
}
