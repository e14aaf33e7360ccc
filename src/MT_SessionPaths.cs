/*
 * Pairs a nullable session Guid with a path string, both set without any checks.
 */
#region

using System;

#endregion

namespace Synergy.FileGDB.DataConnector
{
    public class MT_SessionPaths
    {
        #region Public Properties

        public Guid? SessionId { get; set; }

        public string Path { get; set; }

        #endregion
    }
}
