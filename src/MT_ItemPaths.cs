/*
 * Holds a nullable item Guid paired with a path string; both are plain settable properties.
 */
#region

using System;

#endregion

namespace Synergy.FileGDB.DataConnector
{
    public class MT_ItemPaths
    {
        #region Public Properties

        public Guid? ItemId { get; set; }

        public string Path { get; set; }

        #endregion
    }
}
