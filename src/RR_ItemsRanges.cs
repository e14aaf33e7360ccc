/*
 * Pairs a nullable item Guid with a nullable range Guid; either may stay null.
 */
#region

using System;

#endregion

namespace Synergy.FileGDB.DataConnector
{
    public class RR_ItemsRanges
    {
        #region Public Properties

        public Guid? ItemId { get; set; }

        public Guid? RangeId { get; set; }

        #endregion
    }
}
