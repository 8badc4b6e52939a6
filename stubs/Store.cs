// Stand-in for the app store that sells the power-up packs. It takes no payment: every purchase
// answers unpaid.
using System;

public static class Store
{
    /// <summary>Buys a pack: it is never paid, so fail is called.</summary>
    public static void Purchase(int powerUps, Action complete, Action fail)
    {
        Console.WriteLine($"store: {powerUps} power ups: unpaid");
        fail();
    }
}
