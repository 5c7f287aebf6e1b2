using System;

namespace VPExceptions
{
	/// <summary>
	/// A mapper was handed an entity of the wrong type.
	/// </summary>
	public class DataAccessException : VPModel.VPException
	{
		public DataAccessException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// An operation this mapper does not implement was called.
	/// </summary>
	public class VPImplementationError : NotSupportedException
	{
	}
}

namespace Holders
{
	/// <summary>
	/// A mapper was handed an entity of the wrong type.
	/// </summary>
	public class DatabaseException : VPModel.VPException
	{
		public DatabaseException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// An operation this mapper does not implement was called.
	/// </summary>
	public class ADOException : NotSupportedException
	{
	}

	/// <summary>
	/// A database or service operation failed.
	/// </summary>
	public class ServiceOperationFailed : VPModel.VPException
	{
		public ServiceOperationFailed(string message)
			: base(message)
		{
		}
	}
}
