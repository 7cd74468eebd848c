using nstmanager.nstservices;

namespace nstmanager
{
    /// <summary>
    /// Defines the service action to be performed.
    /// </summary>
    public enum ServiceAction
    {

        /// <summary>
        /// Start the service.
        /// </summary>
        Start,

        /// <summary>
        /// Stop the service
        /// </summary>
        Stop,

        /// <summary>
        /// Restart the service
        /// </summary>
        Restart,

        /// <summary>
        /// No service action required.
        /// </summary>
        None
    }
}
