// Stand-in for Parse.ParseException (the Parse SDK is not part of this project): the error a
// failed backend call ends with, its code and message.
using System;

namespace Parse
{
	public class ParseException : Exception
	{
		public enum ErrorCode
		{
			OtherCause = -1,
			ObjectNotFound = 101,
			UsernameTaken = 202
		}

		public ParseException(ErrorCode code, string message) : base(message) { Code = code; }

		public ErrorCode Code { get; private set; }
	}
}
