/// <summary>
/// Counts satellites and cycle slips per epoch: call StartEpoch, then Update once per satellite,
/// then EndEpoch, which adds NSat to NSatTotal and counts the epoch only if a satellite was seen.
/// Reset leaves NSat alone. For example, 3 epochs of 4 satellites with 2 slips give NSatAver 4,
/// NSlipAver 0.5 and NSlipHour 600.
/// </summary>
public class CycleSlipSnrStat
{
    public int NSat { get; private set; }
    public float NSatAver
    {
        get {
          if (TimeI <= 0)
              return 0;
          return (float)NSatTotal / (float)TimeI; }
    }
    public int NSatTotal { get; private set; }
    public int TimeI { get; private set; }
    public int NSlip { get; private set; }
    public float NSlipAver
    {
        get
        {
            if (NSatAver <= 0)
                return 0;
            return (float)NSlip / NSatAver;
        }
    }
    public float NSlipHour
    {
        get
        {
            if (TimeI <= 0)
                return 0;
            return NSlipAver * 3600 / TimeI;
        }
    }

    public void Reset()
    {
        NSlip = 0;
        TimeI = 0;
        NSatTotal = 0;
    }

    public void StartEpoch() { NSat = 0; }
    public void Update(bool slip)
    {
        ++NSat;
        if (slip) ++NSlip;
    }

    public void EndEpoch()
    {
        if (NSat <= 0)
            return;
        ++TimeI;
        NSatTotal += NSat;
    }
}
