/*
 * Wraps a Windows Forms timer that ticks once a second over a shared list of advertisement items,
 * with Start and Stop switching the ticking on and off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class AdvertisementTimer
{
    private readonly List<AdvertisementItem> items;
    private readonly System.Windows.Forms.Timer timer;

    public event Action<AdvertisementItem> Trigger;

    public AdvertisementTimer(List<AdvertisementItem> items)
    {
        // Kept by reference, so the caller's later edits to the list are seen here.
        this.items = items;
        timer = new System.Windows.Forms.Timer { Interval = 1000 };
        timer.Tick += Timer_Tick;
    }

    public void Start()
    {
        timer.Start();
    }

    public void Stop()
    {
        timer.Stop();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
    }
}
