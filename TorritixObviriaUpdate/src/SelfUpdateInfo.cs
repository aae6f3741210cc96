/*
 * Describes one self-update package: its release id, the arguments to run it with, and two
 * progress counters for the current install attempt. All four values are strings, the counters
 * included, so callers must parse them before doing any arithmetic. SelfUpdateInfoList carries a
 * list of these and can build them from JSON.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Class that models information relevant to the SelfUpdate mechanism
    /// </summary>
    [Serializable]
    [DataContract(Name = "SelfUpdateInfo")]
    public class SelfUpdateInfo
    {
        /// <summary>
        /// Property contains the release id for the self update component.
        /// </summary>
        [DataMemberAttribute(Name = "ReleaseId")]
        public string ReleaseId { get; protected set; }

        /// <summary>
        /// Property contains the update package format execution arguments.
        /// </summary>
        [DataMemberAttribute(Name = "ExecutionArguments")]
        public string ExecutionArguments { get; protected set; }

        /// <summary>
        /// Property contains the number of attempts that have been done to install the 
        /// update package
        /// </summary>
        [DataMemberAttribute(Name = "CyclesCompleted")]
        public string CyclesTakenInCurrentInstallAttempt { get; protected set; }

        /// <summary>
        /// Property that contains the current number of attempts that have been done
        /// to install this package
        /// </summary>
        [DataMemberAttribute(Name = "CurrentInstallAttemptNumber")]
        public string CurrentInstallAttemptNumber { get; protected set; }

        /// <summary>
        /// Constructor for this class
        /// </summary>
        public SelfUpdateInfo()
        {
        }

        /// <summary>
        /// Overloaded constructor for this class
        /// </summary>
        /// <param name="releaseId">Release ID for the self update component</param>
        /// <param name="executionArguments">Execution Args</param>
        /// <param name="cyclesTakenInCurrentInstallAttempt">Cycles completed in the current install attempt</param>
        /// <param name="currentInstallAttemptNumber">Current Install Attempt Number</param>
        public SelfUpdateInfo(string releaseId, string executionArguments, string cyclesTakenInCurrentInstallAttempt, string currentInstallAttemptNumber)
        {
            // Values are stored as passed, with no parsing or null check.
            ReleaseId = releaseId;
            ExecutionArguments = executionArguments;
            // This value is serialized under the wire name CyclesCompleted rather than the
            // property name, so JSON given to SelfUpdateInfoList must use that key.
            CyclesTakenInCurrentInstallAttempt = cyclesTakenInCurrentInstallAttempt;
            CurrentInstallAttemptNumber = currentInstallAttemptNumber;
        }
    }
}
