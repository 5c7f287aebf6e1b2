/*
 * Declares structures for exchanging date, directory, security and price data with native MSFL
 * routines through interop marshaling; field order, types and packing fix each struct's native
 * layout, so reordering fields or changing Pack shifts every later offset.
 */
using System.Runtime.InteropServices; 

namespace VPProv {
	//================================================================================
    // Structures

	#region Structures
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct DateTime_struct 
	{ 
        public int lDate; public int lTime; 
	} 

	/// <summary>
	/// Uses 8-byte packing, unlike the 1-byte structs, so fields here sit on natural alignment with
	/// padding between them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=8)]
	public struct MSFLDirectoryStatus_struct
	{ 
		public uint dwTotalSize;
		/// <summary>
		/// Without a MarshalAs attribute a bool field marshals as a 4-byte Win32 BOOL, and char
		/// fields follow the default ANSI character set as one byte.
		/// </summary>
		public bool bExists;
		public bool bInUse;
		public bool bMetaStockDir;
		public ushort wDriveType;
		public bool bOpen;
		public bool bReadOnly;
		public bool bUserInvalid;
		public char cDirNumber;
		public uint dwNumOfSecurities;
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct MSFLSecurityIdentifier_struct
	{ 
		public uint dwTotalSize;
		public char cDirNumber;
	
		/// <summary>
		/// Marshaled as an inline 15-character buffer including the null terminator, so at most 14
		/// characters survive.
		/// </summary>
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst=15 )]
		public string szSymbol;
		
		public char cPeriodicity;
		public ushort wInterval;
		public bool bComposite;
		
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst=15 )]
		public string szCompSymbol;

		public char cCompOperator;
	}

	/// <summary>
	/// Carries no StructLayout attribute, so it falls back to the default sequential layout with
	/// default packing.
	/// </summary>
	public struct MSFLSecurityInfo_struct
	{ 
		public uint dwTotalSize;
		public uint hSecurity;
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst=46 )]
		public string szName;
		
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst=15 )]
		public string szSymbol;
		
		public char cPeriodicity;
		public ushort wInterval;
		public bool bComposite;
		public bool bFlagged;
		public byte ucDisplayUnits;
		
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst=15 )]
		public string szCompSymbol;
		
		public char cCompOperator;
		public float fCompFactor1;
		public float fCompFactor2;
		public int lFirstDate;
		public int lLastDate;
		public int lFirstTime;
		public int lLastTime;
		public int lStartTime;
		public int lEndTime;
			
		public int lCollectionDate;
		public int lMostRecentAdjDate;
		public float fMostRecentAdjRatio;
		public ushort wDataAvailable;
	}

	[StructLayout(LayoutKind.Sequential, Pack=8)]
	public struct MSFLPriceRecord_struct
	{ 
		public int lDate;
		public int lTime;
		public float fOpen;
		public float fHigh;
		public float fLow;
		public float fClose;
		public float fVolume;
		public float fOpenInt;
		public ushort wDataAvailable;
	}
	#endregion Structures
}
