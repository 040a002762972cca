namespace DaldeRio.Core
{
    using UnityEngine;

    /// <summary>
    /// Types of server errors.
    /// </summary>
    public enum ErrorKind
    {
        /// <summary>
        /// Implicit values run 0 to 4 in listed order, so inserting a member renumbers later ones.
        /// </summary>
        None,
        Debug,
        Warning,
        Error,
        Fatal
    }

}
