using System.Security.Cryptography;

namespace GaldaZa
{
	public partial class Crypt
	{
		/// <summary>
		/// The TripleDES that Encrypt and Decrypt use, keyed from the fixed entropy so that text encrypted once decrypts in any later run.
		/// </summary>
		private static TripleDES CreateTripleDes()
		{
			var tripleDes = TripleDES.Create();
			using (var derived = new Rfc2898DeriveBytes(Entropy, Entropy, 1000))
			{
				tripleDes.Key = derived.GetBytes(24);
				tripleDes.IV = derived.GetBytes(8);
			}
			return tripleDes;
		}
	}
}
