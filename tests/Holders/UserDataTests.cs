using System;
using System.IO;
using System.Linq;
using Shared;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;

namespace Tests.Holders
{
	[Collection("Work folder")]
	public class UserDataTests
	{
		/// <summary>
		/// The user database made in the folder and opened. It lives in the user's documents folder,
		/// at a path that is relative here and the same in every work folder: no earlier test's
		/// database or pooled connection may stand in, and the one made at the first use goes if
		/// this made it.
		/// </summary>
		internal static UserDataSchemaManager StartUserData(string folder)
		{
			Ado.Instance.Cleanup();
			System.Data.SQLite.SQLiteConnection.ClearAllPools();
			string usersDefault = ThreadsafeSingleton<PathManager>.Instance.UserDataDatabasePath.Replace('\\', Path.DirectorySeparatorChar);
			bool existed = File.Exists(usersDefault);
			UserDataSchemaManager users = Ado.Instance.UserDataManager;
			if (!existed)
			{
				File.Delete(usersDefault);
			}
			users.DataSource = Path.Combine(folder, "UserData.s3db");
			// One the folder holds already (a second start) is read, not the tables read at the first use.
			if (File.Exists(users.DataSource))
			{
				users.ClearTableCache();
			}
			users.Startup();
			return users;
		}

		[Fact]
		public void AWorkspaceWrittenThroughAdoIsReadBackAndReplaced()
		{
			using (var folder = new WorkFolder())
			{
				UserDataSchemaManager users = StartUserData(folder.Path);
				var workspace = new Workspace { Id = Guid.NewGuid(), Name = "Metals", ChartLeft = 7 };

				Ado.Instance.WriteUserDataItem<Workspace>(workspace);
				Workspace read = Ado.Instance.GetUserDataItem<Workspace>("WHERE Id=@p0", workspace.Id);
				workspace.Name = "Grains";
				Ado.Instance.WriteUserDataItem<Workspace>(workspace);
				// The next start opens the database made by the first: its schema updates are not run again.
				using (var next = new UserDataSchemaManager { DataSource = users.DataSource })
				{
					// Before its start, a new instance fetches the table list that its cache is built from.
					Assert.NotNull(next.Cache.Tables["Workspace"]);
					next.Startup();
				}

				Assert.Equal("Metals", read.Name);
				Assert.Equal(7, read.ChartLeft);
				Assert.Equal(new[] { "Grains" }, Ado.Instance.GetUserData<Workspace>(null).Select(w => w.Name).ToArray());
				Assert.True(Ado.Instance.DeleteUserData<Workspace>(workspace.Id));
				Ado.Instance.Cleanup();
			}
		}
	}
}
