/*
 * A view bound to a single Symbol, stored in a MyData struct so the Entity base can back up,
 * restore and copy it. Reading XML fills the held Symbol from a nested Symbol element. Writing
 * emits that element only when a Symbol is held. Validate reports a missing Symbol as an error.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class SingleMarketView : View, ISingleMarketView
    {
        /// <summary>
        /// The struct holds a reference to the Symbol, so copying the struct shares the same Symbol
        /// object rather than cloning it.
        /// </summary>
        private struct MyData
        {
            public Symbol Symbol { get; set; }
        }
        private MyData? backup;
        private MyData current;
        #region Constructor
        ///<summary>
        /// Constructor for SingleMarketView
        ///</summary>
        public SingleMarketView()
        {

        }
        #endregion
        #region Read and Write Xml
        protected override void DoReadXml( XElement element )
        {
            base.DoReadXml( element );
            element.Element("Symbol").IfAssigned(
                symbolElement=>
                    {
                        // Reuses the Symbol already held, such as the one InitializeData creates,
                        // and creates a new one only when none exists.
                        if (current.Symbol == null)
                            current.Symbol = new Symbol();
                        current.Symbol.ReadXml(symbolElement, this);
                    });
        }

        protected override void DoWriteXml( XmlWriter writer )
        {
            base.DoWriteXml( writer );
            // With no Symbol held, no Symbol element is written at all.
            if (current.Symbol != null)
            {
                writer.WriteStartElement("Symbol");
                current.Symbol.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion
        protected override void DoCopy( Entity source )
        {
            base.DoCopy( source );
            var uSource = source as SingleMarketView;
            // The copy shares the source's Symbol instance, so later edits to that Symbol's fields
            // show in both views.
            if( uSource != null )
                current = uSource.current;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            current.Symbol=new Symbol();
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            // Only the reference is saved: a restore brings back the Symbol object held at backup
            // time, not the earlier values of its fields.
            backup = current;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Throws InvalidOperationException if no backup was taken.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
            if (current.Symbol == null)
                NotifyErrorsChanged("Symbol", "Cannot be null!" );
        }
		#region Property accessors
		/// <summary>
		/// gets/sets the value for Symbol
		/// </summary>
        public Symbol Symbol
	        {
	        get 
	        { 
	            if( current.Symbol==null )
	                return null;
	            return current.Symbol; 
	        }
	        set
            {
                  // Null clears a held Symbol, with notifications. Any other value is stored when
                  // no Symbol is held or when it is not Equals to the held one.
                  if( value == null && current.Symbol!= null)
                {
                    NotifyPropertyChanging("Symbol");
                    current.Symbol=null;
                    NotifyPropertyChanged("Symbol");
                }
                else if( current.Symbol == null || !value.Equals(current.Symbol) )
                {
                    NotifyPropertyChanging("Symbol");
                    current.Symbol= value;
                    NotifyPropertyChanged("Symbol");
                 }
            }
	    }
        #endregion
    }
}
