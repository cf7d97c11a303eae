/*
 * An enabled advertisement as the advertisement timer sees it, with the time it is next due.
 */
using System;

namespace RadioAutomation
{
    public class AdRuntime
    {
        public AdvertisementItem Item { get; set; }
        public DateTime NextTime { get; set; }
    }
}
