/*
 * Request for applying updates, sent wherever OperationRequest is declared.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// A *data only* class for passing ApplyUpdates arguments.
    /// </summary>
    [Serializable]
    [DataContract(Name = "UpdatesApplyRequest")]
    public class UpdatesApplyRequest : OperationRequest
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public UpdatesApplyRequest()
            : base()
        {
        }
    }
}
