/*
 * Maps Property entities to and from SQL. AddParameters copies ObjectId, ObjectTypeId and Descr
 * into named parameters and adds a C_CheckSum value that Crypt.ProtectData makes from Descr.
 * FillEntity reads three columns back by ordinal.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;
using GaldaZa;

namespace Holders
{
    sealed class PropertyMapper : EntityDataAccess
    {
        private PropertyMapper()
        {
        }

        private static readonly PropertyMapper instance = new PropertyMapper();

        public static new PropertyMapper Instance
        {
            get { return instance; }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection param)
        {
            Property obj = entity as Property;
            if (obj == null)
            {
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            }

            param["@ObjectId"].Value = PropertyFactory.Get_ObjectId(obj);
            param["@ObjectTypeId"].Value = PropertyFactory.Get_ObjectTypeId(obj);
            param["@Descr"].Value = PropertyFactory.Get_Descr(obj);
            // Descr is fetched again and passed to Crypt.ProtectData, so @C_CheckSum is derived
            // from the Descr value; both lines must keep reading the same field.
            param["@C_CheckSum"].Value = Crypt.ProtectData(PropertyFactory.Get_Descr(obj));
        }

        protected internal override void FillEntity(Entity entity)
        {
            Property obj = entity as Property;
            if (obj == null)
            {
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            }
            // ObjectId comes from column 0, ObjectTypeId from column 1 and Descr from column 2;
            // C_CheckSum is not among the values this method reads back.
            int i = 0;

            PropertyFactory.Set_ObjectId(obj, GetGuid(i++));
            PropertyFactory.Set_ObjectTypeId(obj, GetString(i++));
            PropertyFactory.Set_Descr(obj, GetString(i++));
        }

        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new ADOException();
        }
    }
}
