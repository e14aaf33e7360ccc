/*
 * Pairs two nullable Guids, an item id and RR_OBJECT_ID; either may stay null.
 */
#region

using System;

#endregion

namespace Synergy.FileGDB.DataConnector
{
    public class RR_ItemObjects
    {
        #region Public Properties

        public Guid? ItemId { get; set; }

        public Guid? RR_OBJECT_ID { get; set; }

        #endregion
    }
}
