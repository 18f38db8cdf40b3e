/*
 * Runs a DayTradingPlan window, built over a new WorkSpace, on an STA thread.
 */
using System;
using System.Windows.Forms;
using Solid.Metastock.UI;

namespace Solid.Metastock
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new DayTradingPlan(new WorkSpace()));
        }
    }
}
