/*
 * Bit helpers on uint sets. GetFlag is true if any bit of flag is set, and SetFlag turns those
 * bits on or off; for example, SetFlag(5, 4, false) gives 1.
 */
namespace Shared {
    public static class Flags {
        public static bool GetFlag(uint flags, uint flag) {
            return ((flags & flag) != 0);
        }
        public static uint SetFlag(uint flags, uint flag, bool isSet) {
            var value = flags;
            if (isSet) {
                value |= flag;
            }
            else {
                value &= ~flag;
            }

            return value;
        }
        public static bool FlagChanged(uint flags, uint flag, bool isSet) {
            return GetFlag(flags, flag) != isSet;
        }
    }
}
