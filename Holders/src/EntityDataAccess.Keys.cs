using System.IO;
using System.Runtime.Serialization;
using VPModel;

namespace Holders
{
	internal abstract partial class EntityDataAccess
	{
		/// <summary>
		/// The key SelectEntities files an entity under: its Id (a number for system entities, a
		/// Guid for user data), or the entity itself when it has none.
		/// </summary>
		protected virtual object GetKey(Entity entity)
		{
			SystemEntity systemEntity = entity as SystemEntity;
			if (systemEntity != null)
			{
				return systemEntity.Id;
			}
			UserDataEntity userDataEntity = entity as UserDataEntity;
			if (userDataEntity != null)
			{
				return userDataEntity.Id;
			}
			return entity;
		}

		/// <summary>
		/// The user-data entity's data as SaveUserData stores it: its data contract, serialized.
		/// </summary>
		private static byte[] DataOf(UserDataEntity entity)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new DataContractSerializer(entity.GetType()).WriteObject(stream, entity);
				return stream.ToArray();
			}
		}
	}
}
