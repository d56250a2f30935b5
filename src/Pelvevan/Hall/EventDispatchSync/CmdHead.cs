/*
 * Identifies a command by an integer main id and a string sub id, compares both fields for
 * equality, and supplies a comparer for keying hash collections.
 */
namespace Pelvevan.Hall.EventDispatchSync
{
    using System.Collections;
    using System.Collections.Generic;
    public struct CmdHead
    {
        public int mainCmd;
        public string subCmd;

        public CmdHead(int _main, string _sub)
        {
            mainCmd = _main;
            subCmd = _sub;
        }
        /// <summary>
        /// subCmd is compared by string value, not by reference.
        /// </summary>
        public static bool operator ==(CmdHead first, CmdHead second)
        {
            return first.mainCmd == second.mainCmd && first.subCmd == second.subCmd;
        }
        public static bool operator !=(CmdHead first, CmdHead second)
        {
            return !(first == second);
        }

    }
    public class CmdHeadComparer : IEqualityComparer<CmdHead>
    {
        public bool Equals(CmdHead x, CmdHead y)
        {
            return  x.mainCmd == y.mainCmd && x.subCmd == y.subCmd;
        }
        public int GetHashCode(CmdHead x)
        {
            // Sums both hashes, so heads that are equal under Equals always hash equally.
            return x.mainCmd.GetHashCode() + x.subCmd.GetHashCode();
        }
    }

}
