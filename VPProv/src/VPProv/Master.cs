/*
 * Fixed-layout structs describe binary records for marshalling between managed code and raw bytes:
 * an index header and a per-file record, both packed to one-byte alignment so field offsets follow
 * declaration order with no padding. Collection is a list of those records, with no members of its
 * own beyond List.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using DT = System.DateTime;
using System.Data.OleDb;
using System.Timers;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace VPProv
    {
    public class Master
        {
        /// <summary>
        /// The DataObject attribute lets design-time data-binding tools offer this list as a data
        /// source.
        /// </summary>
        [System.ComponentModel.DataObject]
        public class Collection : List<VPProv.Master.rec_2to255>
            {
            }

        /// <summary>
        /// With Pack = 1 the marshalled size is 2 + 2 + 49 = 53 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IndexHeader
            {
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 num_files;
            
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 file_num;     // Mostly zeroes
            
            /// <summary>
            /// ByValTStr reserves exactly 49 bytes, and the last one holds the terminator, so at
            /// most 48 characters round-trip.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 49)]
            public String zeroes;
            }

        /// <summary>
        /// Marshalled field widths sum to 53 bytes (1+2+1+1+2+16+1+1+4+4+1+2+14+1+1+1), the same as
        /// IndexHeader.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct rec_2to255
            {
            [MarshalAs(UnmanagedType.U1)]
            public Byte file_num;

            /// <summary>
            /// Under the default Ansi layout each of these chars marshals as one byte, so the array
            /// occupies two bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] file_type;
               
            [MarshalAs(UnmanagedType.U1)]
            public Byte rec_len;        // BYTESIZE
            
            [MarshalAs(UnmanagedType.U1)]
            public Byte num_fields;     // Can't exceed 15 in Servers and Limiters; no info regarding Vault-extension fixed fields IDs
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] reserved1;
            
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public String issue_name;
            
            [MarshalAs(UnmanagedType.I1)]
            public char reserved2;
            
            [MarshalAs(UnmanagedType.I1)]
            public char CT_v2_8_flag;
            
            [MarshalAs(UnmanagedType.R4)]
            public Single first_date;    // VPF-style date and time may use base-60 representation of seconds-within-day, ~== (1/5/3600)
            
            [MarshalAs(UnmanagedType.R4)]
            public Single last_date;

            [MarshalAs(UnmanagedType.I1)]
            public char time_frame;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 ida_time;     // mSeconds to nearest second, to nearest half minute, or to nearest minute

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public String symbol;
            
            [MarshalAs(UnmanagedType.I1)]
            public char reserved3;
            
            [MarshalAs(UnmanagedType.I1)]
            public char flag;
            
            [MarshalAs(UnmanagedType.I1)]
            public char reserved4;
            }
        }
    }
