/*
 * Base for data-access classes that load and save entities through stored procedures. Subclasses
 * supply parameter binding and two fill routines: one reads the current row of CurrentReader, the
 * other reads a DataRow. SelectEntities runs a procedure under a process-wide lock and builds one
 * entity per row. It has FillEntity read the row through the typed Get helpers, which turn DBNull
 * into a default value. The entities are collected into a Hashtable keyed by GetKey. Open prepares
 * a command for a procedure named after the concrete class. The other methods run non-query or
 * scalar procedures, and most turn failures into ServiceOperationFailed.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using Utility.Helpers;
using VPModel;

namespace Holders
{
    internal abstract partial class EntityDataAccess
    {
        // Fields
        private static object syncRoot = new object();
        /// <summary>
        /// Only one prepared command exists per instance; Open replaces it and ReleaseCommand
        /// disposes it.
        /// </summary>
        protected SqlCommand CurrentCommand;
        /// <summary>
        /// Set while SelectEntities iterates, or through Reader, and null otherwise. The Get
        /// helpers read from it, so they only work while a reader is assigned.
        /// </summary>
        protected SqlDataReader CurrentReader;
        protected DataTable Table;

        protected abstract void AddParameters(VPModel.Entity ins, SqlParameterCollection spc);

        /// <summary>
        /// Reads the columns of CurrentReader's current row by ordinal, normally through the Get
        /// helpers.
        /// </summary>
        protected internal abstract void FillEntity(VPModel.Entity ins);

        /// <summary>
        /// Row-based fill, reached through PopulateEntity.
        /// </summary>
        protected abstract void FillEntityFromRow(DataRow row, VPModel.Entity ins);

        // Methods
        internal SqlDataReader Reader
        {
            get
            {
                return this.CurrentReader;
            }
            set
            {
                this.CurrentReader = value;
            }
        }

        internal void Open(SqlConnection connection)
        {
            // Any earlier command is cancelled and disposed first, so repeated Open calls do not
            // leak commands.
            this.ReleaseCommand();
            this.CurrentCommand = new SqlCommand();
            this.CurrentCommand.Connection = connection;
            // The procedure name is a string-table prefix followed by the concrete subclass name,
            // so every subclass maps to its own procedure.
            this.CurrentCommand.CommandText = string.Concat(StringTable.ReadString(8873), this.GetType().Name);
            this.CurrentCommand.CommandType = CommandType.StoredProcedure;
            this.CurrentCommand.CommandTimeout = VPAdo.Ado.CommandTimeout;
            // DeriveParameters asks the server for the procedure's parameters, so the connection
            // must already be open and the procedure must exist, or this throws.
            SqlCommandBuilder.DeriveParameters(this.CurrentCommand);
        }

        internal void ReleaseCommand()
        {
            if (null != this.CurrentCommand)
            {
                this.CurrentCommand.Cancel();
                this.CurrentCommand.Dispose();
                this.CurrentCommand = null;
            }
        }

        internal Hashtable SelectById(SqlConnection connection, SqlTransaction transaction, Type type, Guid rule_group_guid)
        {
            object[] param = new object[2];
            // The table name is taken from the mapped TableAttribute's Name, with type.Name passed
            // as the alternative value.
            TableAttribute attribute = ReflectioHelper.GetAttribute<TableAttribute>(type);
            Func<TableAttribute, string> selector = a => a.Name;
            string table_name = ValueHelper.ValueOf<TableAttribute, string>(attribute, selector, type.Name);
            // The formatted text and the guid are passed positionally as the procedure's two
            // arguments.
            param[0] = string.Format(StringTable.ReadString(8896), new object[] { table_name });
            param[1] = rule_group_guid;
            return this.SelectEntities(connection, transaction, type, StringTable.ReadString(8907), param);
        }

        internal Hashtable SelectEntities(SqlConnection connection, SqlTransaction transaction, Type type, string sp_name, params object[] param)
        {
            Hashtable table = new Hashtable();
            // The lock object is static, so only one SelectEntities call at a time runs across all
            // instances and subclasses. Because lockTaken is set by Monitor.Enter, Exit is only
            // called when the lock was actually acquired.
            object obj2 = EntityDataAccess.syncRoot;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(obj2, ref lockTaken);
                SqlCommand command = null;
                try
                {
                    command = VPAdo.Ado.Instance.CreateCommand(connection, transaction, sp_name, param);
                    command.Connection = connection;
                    this.CurrentReader = command.ExecuteReader();
                    // The type needs a public parameterless constructor and must derive from
                    // VPModel.Entity.
                    ConstructorInfo constructor = type.GetConstructor(new Type[0]);
                    while (this.CurrentReader.Read())
                    {
                        VPModel.Entity entity = constructor.Invoke(new object[0]) as VPModel.Entity;
                        this.FillEntity(entity);
                        // Hashtable.Add throws on a duplicate or null key, so two rows with the
                        // same key abort the load. The finally block still closes the reader.
                        table.Add(this.GetKey(entity), entity);
                    }
                }
                finally
                {
                    // The reader is closed and cleared even on failure, so the connection is free
                    // for the next command and the Get helpers cannot read a stale reader.
                    if (null != this.CurrentReader)
                    {
                        this.CurrentReader.Close();
                        this.CurrentReader = null;
                    }
                    if (null != command)
                    {
                        command.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj2);
                }
            }
            // A procedure that returns no rows yields an empty Hashtable, not null.
            return table;
        }

        internal void ExecuteRequired(SqlConnection connection, SqlTransaction transaction, string sp_name, params object[] param)
        {
            if (null == connection)
            {
                connection = new SqlConnection();
            }
            try
            {
                SqlCommand command = VPAdo.Ado.Instance.CreateCommand(connection, transaction, sp_name, param);
                command.Transaction = transaction;
                command.Connection = connection;
                command.ExecuteNonQuery();
            }
            catch
            {
                // Whatever the failure, callers receive ServiceOperationFailed, and the original
                // exception is not attached.
                throw new ServiceOperationFailed(LocalizedStrings.TableNoRows);
            }
        }

        internal void SaveUserData(SqlConnection connection, SqlTransaction transaction, UserDataEntity ude)
        {
            // The runtime type name is used, so a subclass of UserDataEntity passes its own name,
            // followed by Data.
            object[] param = new object[] { ude.GetType().Name, DataOf(ude) };
            try
            {
                SqlCommand command2 = VPAdo.Ado.Instance.CreateCommand(connection, transaction, StringTable.ReadString(8938), param);
                command2.Transaction = transaction;
                command2.Connection = connection;
                command2.ExecuteNonQuery();
            }
            catch
            {
                throw new ServiceOperationFailed(StringTable.ReadString(8969));
            }
        }

        internal int CountRows(SqlConnection connection, SqlTransaction transaction, Type type)
        {
            // Only type.Name is passed, not the mapped table name that SelectById uses.
            object[] param = new object[] { type.Name };
            try
            {
                SqlCommand command = VPAdo.Ado.Instance.CreateCommand(connection, transaction, StringTable.ReadString(8996), param);
                command.Connection = connection;
                // Convert.ToInt32 gives 0 when the procedure returns no rows (null), but throws
                // when the first value is DBNull.
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        internal void PopulateEntity(DataRow row, VPModel.Entity ins)
        {
            this.FillEntityFromRow(row, ins);
        }

        /// <summary>
        /// The base versions throw NotSupportedException; a subclass supports the operation only by
        /// overriding.
        /// </summary>
        protected virtual void OnNotImplemented()
        {
            throw new NotSupportedException();
        }

        protected virtual void ApplyCache(Hashtable sync_all)
        {
            throw new NotSupportedException();
        }

        protected bool IsValidNumber(double doub)
        {
            // The bounds are strict, so besides NaN and both infinities, exactly double.MaxValue
            // and double.MinValue are rejected; 1.5 gives true.
            if (((!double.IsNaN(doub) && !double.IsInfinity(doub)) && (doub < double.MaxValue)) && (doub > double.MinValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each Get helper returns the type's default for DBNull instead of throwing: Guid.Empty,
        /// "", 0, false, DateTime.MinValue or null.
        /// </summary>
        protected Guid GetGuid(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return Guid.Empty;
            }
            return this.CurrentReader.GetGuid(i);
        }

        protected string GetString(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return string.Empty;
            }
            return this.CurrentReader.GetString(i);
        }

        protected int GetInt(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return 0;
            }
            return this.CurrentReader.GetInt32(i);
        }

        protected short GetShort(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return 0;
            }
            return this.CurrentReader.GetInt16(i);
        }

        protected double GetDouble(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return 0.0;
            }
            return this.CurrentReader.GetDouble(i);
        }

        protected float GetFloat(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return 0f;
            }
            return this.CurrentReader.GetFloat(i);
        }

        protected bool GetBool(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return false;
            }
            return this.CurrentReader.GetBoolean(i);
        }

        protected DateTime GetDateTime(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return new DateTime();
            }
            return this.CurrentReader.GetDateTime(i);
        }

        protected byte[] GetBytes(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return null;
            }
            // Returns null for DBNull and also when the column value is not a byte array.
            return this.CurrentReader[i] as byte[];
        }

        protected long GetLong(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return (long) 0L;
            }
            return this.CurrentReader.GetInt64(i);
        }

        /// <summary>
        /// Keeps NULL distinct from zero, which GetLong cannot do.
        /// </summary>
        protected long? GetNullableLong(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return new long?();
            }
            return new long?(this.CurrentReader.GetInt64(i));
        }

        protected ulong GetULong(int i)
        {
            if (this.CurrentReader.IsDBNull(i))
            {
                return 0L;
            }
            // Converts whatever CLR type the column holds, so an int 42 gives 42UL, while a
            // negative value throws OverflowException.
            return Convert.ToUInt64(this.CurrentReader.GetValue(i));
        }
    }
}
