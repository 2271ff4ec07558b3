/*
 * Shared option values for unit status and silo choices, plus a small holder pairing a pricing
 * record with an integer index.
 */
using WelsaRix.Properties;
using WelsaRix.UnitProperties;
using WelsaRix.Units;
using WelsaRix.UserInterface.Forms;
using GeneralUserInterfaceComponents;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    internal sealed partial class WelsaRixForm : Form
    {
        /// <summary>
        /// These are static, so every form instance shares each object. Status and Silo are
        /// assignable, so changing one affects all forms.
        /// </summary>
        private static readonly UnitStatus ActiveStatusType = new UnitStatus() {Status = UnitStatus.StatusType.Active};
        private static readonly UnitStatus PendingStatusType = new UnitStatus() {Status = UnitStatus.StatusType.Pending};
        private static readonly UnitStatus DiscontinuedStatusType = new UnitStatus() {Status = UnitStatus.StatusType.Discontinued};

        private static readonly UnitSilo BaseUnitSiloOptionType = new UnitSilo() {Silo = UnitSilo.SiloType.BaseUnits};
        private static readonly UnitSilo WallUnitSiloOptionType = new UnitSilo() {Silo = UnitSilo.SiloType.WallUnits};
        private static readonly UnitSilo UndefinedSiloOptionType = new UnitSilo() {Silo = UnitSilo.SiloType.Undefined};

        /// <summary>
        /// Carries a price data record together with an integer. Nothing here sets or checks the
        /// index.
        /// </summary>
        private class PricingRecordWithIndex
        {
            public CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord Record;
            public int Index;
        }
    }
}
