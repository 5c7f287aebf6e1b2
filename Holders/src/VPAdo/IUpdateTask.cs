using System;

namespace VPAdo
{
	/// <summary>
	/// A data-service task the program has run, kept in the user data. Its callers show no
	/// members; these are the ones the service's task record (009's TaskDTO) carries.
	/// </summary>
	public interface IUpdateTask
	{
		DateTime DateCreatedUTC { get; set; }

		DateTime EffectiveDateUTC { get; set; }

		int TaskTypeId { get; set; }
	}
}
