using System;
using VPModel;

namespace Holders
{
	/// <summary>
	/// One-call accessors of Property for its mapper. The mapper's column names stand for the
	/// model's members of the same type in the same order: ObjectId for Id, ObjectTypeId for Name,
	/// Descr for Text.
	/// </summary>
	internal static class PropertyFactory
	{
		internal static Guid Get_ObjectId(Property obj)
		{
			return obj.Id;
		}

		internal static string Get_ObjectTypeId(Property obj)
		{
			return obj.Name;
		}

		internal static string Get_Descr(Property obj)
		{
			return obj.Text;
		}

		internal static void Set_ObjectId(Property obj, Guid value)
		{
			obj.Id = value;
		}

		internal static void Set_ObjectTypeId(Property obj, string value)
		{
			obj.Name = value;
		}

		internal static void Set_Descr(Property obj, string value)
		{
			obj.Text = value;
		}
	}
}
