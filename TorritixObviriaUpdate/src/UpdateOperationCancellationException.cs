/*
 * Ends an operation that was canceled, as the result of that operation.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the client side exception for an operation ended by cancellation.
    /// </summary>
    public sealed class UpdateOperationCancellationException : UpdateOperationException
    {
        public UpdateOperationCancellationException()
            : base()
        {
        }

        public UpdateOperationCancellationException(string message)
            : base(message)
        {
        }
    }
}
