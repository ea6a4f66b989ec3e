using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.DataAccess
{
   /// <summary>
   /// The netapi32 calls that connect to and disconnect from the file host's share.
   /// </summary>
   internal static class NativeMethods
   {
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      internal struct USE_INFO_2
      {
         internal string ui2_local;
         internal string ui2_remote;
         internal string ui2_password;
         internal uint ui2_status;
         internal uint ui2_asg_type;
         internal uint ui2_refcount;
         internal uint ui2_usecount;
         internal string ui2_username;
         internal string ui2_domainname;
      }

      [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
      internal static extern uint NetUseAdd(string uncServerName, uint level, ref USE_INFO_2 buf, out uint parmError);

      [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
      internal static extern uint NetUseDel(string uncServerName, string useName, uint forceCondition);
   }
}
