using System;

namespace RentaZo.Common
{
    /// <summary>
    /// Base of the program's background processing; holds the error that a processing step raises
    /// when its input is wrong but the rest of the work can go on.
    /// </summary>
    public abstract class AsyncProcessingBase
    {
        [Serializable]
        public class ProcessingNoncriticalException : Exception
        {
            public ProcessingNoncriticalException(string message)
                : base(message)
            {
            }

            public static void Throw(string message)
            {
                throw new ProcessingNoncriticalException(message);
            }
        }
    }
}
