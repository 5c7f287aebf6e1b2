/*
 * What a connection policy holds to open a database: the members ConnectionPolicyBase lists under
 * this interface.
 */
namespace DataAccess
{
	using System.Data;

	public interface IConnectionPolicy<T> where T : IDbConnection
	{
		string DataSource { get; set; }

		string User { get; set; }

		string Password { get; set; }

		string Server { get; set; }

		bool ReadOnly { get; set; }

		bool Encrypt { get; set; }

		bool UsePooling { get; set; }
	}
}
