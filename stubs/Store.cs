// Stand-in for the app store that sells the power-up packs. It takes no payment: every purchase
// answers unpaid, unless a test's own call has set it to answer paid. Nothing else sets it.
using System;

public static class Store
{
    static bool answersPaid;

    /// <summary>For tests only: makes the purchases that follow answer paid (true) or unpaid (false).</summary>
    public static void AnswerPaidForTest(bool paid) => answersPaid = paid;

    /// <summary>Buys a pack: calls complete when paid, else fail.</summary>
    public static void Purchase(int powerUps, Action complete, Action fail)
    {
        Console.WriteLine($"store: {powerUps} power ups: " + (answersPaid ? "paid" : "unpaid"));
        if (answersPaid) complete(); else fail();
    }
}
