/*
 * Four constructors differ only in where the message text comes from and whether an inner
 * exception is kept.
 */
using System;

using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using GaldaZa;
using Utility;

namespace VPModel
{
    public class EntityCollectionException : Exception
    {
        public EntityCollectionException() : base(Properties.Resources.EntityCollectionExcption) { }
        public EntityCollectionException(string sErr) : base(sErr) { }
        /// <summary>
        /// Reads ex.Message before calling base, so a null ex throws NullReferenceException.
        /// </summary>
        public EntityCollectionException(Exception ex) : base(Properties.Resources.EntityCollectionException+" "+ex.Message, ex) { }
        public EntityCollectionException(string msg, Exception ex): base(msg, ex) { }
        
    }
}
