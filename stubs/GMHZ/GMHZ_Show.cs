// Stand-in for the GMHZ ad SDK, not its code: no ad is shown; it says on standard output what
// would be, and a rewarded video counts as watched at once.
using System;

public class GMHZ_Show
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();
    public static bool IncentivizedAvailable = true;
    public static event Action IncentivizedComplited;

    public void ShowNow()
    {
        Console.WriteLine("Ad: interstitial");
    }

    public void ShowIncentivized()
    {
        Console.WriteLine("Ad: rewarded video watched");
        IncentivizedComplited?.Invoke();
    }
}
