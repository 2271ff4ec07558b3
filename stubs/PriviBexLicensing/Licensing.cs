// Stand-in for PriviBex's licence check (PriviBex.Licensing.Licensing), whose code and licences
// are not available here. No licence exists on this machine, so it always refuses.

namespace PriviBex.Licensing
{
    public class Licensing
    {
        public bool IsLicensed()
        {
            return false;
        }
    }
}
