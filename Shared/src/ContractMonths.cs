/*
 * Set of months as bits, one per month. January starts at 2, so March and June together are 8 + 64
 * = 72.
 */
using System;

namespace Shared {
    [Flags]
    public enum ContractMonths {
        None      = 0,
        January   = 2,
        February  = 4,
        March     = 8,
        April     = 16,
        May       = 32,
        June      = 64,
        July      = 128,
        August    = 256,
        September = 512,
        October   = 1024,
        November  = 2048,
        December  = 4096
    }
}
