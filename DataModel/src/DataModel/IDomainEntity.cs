using System;
using System.Collections;

namespace DataModel
{
	public interface IDomainEntity
	{
		long ID { get; }
		DateTime? Updated { get; set; }
		bool IsValid { get; }
		IEnumerable GetErrors(string propertyName);
		void BeginConstructing();
		void EndConstructing();
	}
}
