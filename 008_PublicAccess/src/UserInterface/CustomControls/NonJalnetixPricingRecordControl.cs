/*
 * Builds a labelled text box for each name in NonJalnetixPriceDataRecord.FieldNames, a grid of
 * range prices and a label with the record's calculated price. Init fills these from a record
 * while change events are held back, then keeps a snapshot of the shown text. Edits raise the
 * change event only while the control is editable and its text differs from that snapshot.
 * GetSettings reads everything back into a new record and collects any unreadable values as
 * messages. Prices are shown and parsed with the record's FormatProvider, or the current culture
 * when no record is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.Pricing;

namespace CatalogueBasedPricing.UserInterface.CustomControls
{
    /// <summary>
    /// Shows the fields of a price record, and lets the user edit them when <see cref="Editable"/>.
    /// </summary>
    public class NonJalnetixPricingRecordControl : UserControl
    {
        public delegate void NonJalnetixPricingRecordControlChanged(object sender, NonJalnetixPricingRecordControlChangedEventArgs args);

        /// <summary>
        /// Occurs when the user changes a field.
        /// </summary>
        public event NonJalnetixPricingRecordControlChanged OnNonJalnetixPricingRecordControlChanged;

        /// <summary>
        /// FieldName is the name of the edited field, or "RangePrices" for any edit in the grid.
        /// </summary>
        public class NonJalnetixPricingRecordControlChangedEventArgs : EventArgs
        {
            public string FieldName { get; }

            public NonJalnetixPricingRecordControlChangedEventArgs(string fieldName)
            {
                FieldName = fieldName;
            }
        }

        /// <summary>
        /// Labels and boxes are added in pairs into four columns, so each row holds two fields.
        /// </summary>
        private readonly TableLayoutPanel _layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, AutoSize = true };
        private readonly Dictionary<string, TextBox> _fieldBoxes = new Dictionary<string, TextBox>();
        private readonly DataGridView _rangePricesGrid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToResizeRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private readonly Label _priceLabel = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
        /// <summary>
        /// True while Init is filling the controls, so those programmatic changes never raise the
        /// event.
        /// </summary>
        private bool _populating;
        /// <summary>
        /// The CurrentValues text taken at the end of Init; an edit that returns every value to
        /// this text raises no event.
        /// </summary>
        private string _shownValues = "";
        private bool _editable = true;
        /// <summary>
        /// The record last passed to Init; it is read for its FormatProvider and never changed by
        /// GetSettings.
        /// </summary>
        private NonJalnetixPriceDataRecord _record;

        /// <summary>
        /// Init and GetSettings look up boxes by name, so FieldNames must include Code, Width,
        /// Depth, Height, Price and every TextFields entry, or the dictionary lookup throws.
        /// </summary>
        private static readonly string[] Fields = NonJalnetixPriceDataRecord.FieldNames;
        /// <summary>
        /// These are read and written by reflection, so each name must be a public string property
        /// of NonJalnetixPriceDataRecord.
        /// </summary>
        private static readonly string[] TextFields = { "Description1", "Description2", "PricingType", "Btype", "Wtype", "Reserved", "Reserved2" };

        public NonJalnetixPricingRecordControl()
        {
            foreach (var field in Fields)
            {
                var box = new TextBox { Name = field + "TextBox", Dock = DockStyle.Fill };
                box.TextChanged += (sender, args) => RaiseChanged(field);
                _fieldBoxes[field] = box;
                _layout.Controls.Add(new Label { Text = field, AutoSize = true, Anchor = AnchorStyles.Left });
                _layout.Controls.Add(box);
            }
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            _rangePricesGrid.Columns.Add("Range", "Range");
            _rangePricesGrid.Columns.Add("RangePrice", "Range price");
            _rangePricesGrid.CellValueChanged += (sender, args) => RaiseChanged("RangePrices");
            _rangePricesGrid.UserDeletedRow += (sender, args) => RaiseChanged("RangePrices");

            // The filling grid is added first, so the docked label and layout take their space
            // before the grid fills what remains.
            Controls.Add(_rangePricesGrid);
            Controls.Add(_priceLabel);
            Controls.Add(_layout);
            // The control starts read-only even though _editable begins true, because only the
            // setter applies the setting to the boxes and the grid.
            Editable = false;
        }

        /// <summary>
        /// Whether the user may change the fields.
        /// </summary>
        public bool Editable
        {
            get => _editable;
            set
            {
                _editable = value;
                foreach (var box in _fieldBoxes.Values)
                    box.ReadOnly = !value;
                _rangePricesGrid.ReadOnly = !value;
                // Allowing added rows gives the grid an empty new row, which CurrentValues and
                // GetSettings both skip.
                _rangePricesGrid.AllowUserToAddRows = value;
                _rangePricesGrid.AllowUserToDeleteRows = value;
            }
        }

        /// <summary>
        /// Shows a record (none when null), and its price for the range after the pricing factors group.
        /// </summary>
        public void Init(NonJalnetixPriceDataRecord record, string rangeName, object pricingFactorsGroupObject)
        {
            _populating = true;
            _record = record;
            _fieldBoxes["Code"].Text = record?.Code ?? "";
            foreach (var field in TextFields)
                _fieldBoxes[field].Text = record == null ? "" : (string) typeof(NonJalnetixPriceDataRecord).GetProperty(field).GetValue(record);
            _fieldBoxes["Width"].Text = record?.Width.ToString(CultureInfo.InvariantCulture) ?? "";
            _fieldBoxes["Depth"].Text = record?.Depth.ToString(CultureInfo.InvariantCulture) ?? "";
            _fieldBoxes["Height"].Text = record?.Height.ToString(CultureInfo.InvariantCulture) ?? "";
            _fieldBoxes["Price"].Text = record == null ? "" : PriceText(record.PriceInCents);
            _rangePricesGrid.Rows.Clear();
            if (record != null)
                foreach (var rangePrice in record.RangePrices)
                    _rangePricesGrid.Rows.Add(rangePrice.Key, PriceText(rangePrice.Value));

            _priceLabel.Text = "";
            if (record != null)
            {
                // The price shown is the record's price for rangeName with the pricing factors
                // applied; a successful result of 123450 cents shows as 1234.50 in the record's
                // currency format, and any other status shows its report text.
                var result = record.GetPriceInCentsIncorporatingSizeAndRange(null, rangeName);
                PricingCalculator.ApplyPricingFactors(result, pricingFactorsGroupObject);
                _priceLabel.Text = result.Status == BasicPricingCalculationStatus.CalculationOk
                    ? (result.IndividualDiscountedRetail / 100.0).ToString("C2", record.FormatProvider)
                    : result.GetStatusReport(null, null);
            }
            // The snapshot is taken only after the grid and label have been filled, so it matches
            // exactly what is displayed.
            _shownValues = CurrentValues();
            _populating = false;
        }

        /// <summary>
        /// Joins the text of every field box and every cell of each real grid row with newlines;
        /// the result serves only to compare against _shownValues.
        /// </summary>
        private string CurrentValues()
        {
            return string.Join("\n", Fields.Select(f => _fieldBoxes[f].Text)
                .Concat(_rangePricesGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))));
        }

        /// <summary>
        /// A record made from the fields as they stand; what can't be read is added to <paramref name="errors"/>.
        /// </summary>
        public NonJalnetixPriceDataRecord GetSettings(List<string> errors)
        {
            var record = new NonJalnetixPriceDataRecord
            {
                Code = _fieldBoxes["Code"].Text.Trim(),
                Width = ReadSize("Width", errors),
                Depth = ReadSize("Depth", errors),
                Height = ReadSize("Height", errors),
                PriceInCents = ReadPrice("Price", _fieldBoxes["Price"].Text, errors)
            };
            foreach (var field in TextFields)
                typeof(NonJalnetixPriceDataRecord).GetProperty(field).SetValue(record, _fieldBoxes[field].Text.Trim());
            if (record.Code.Length == 0)
                errors.Add("The code must not be empty.");

            foreach (DataGridViewRow row in _rangePricesGrid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // A cell whose value is not a string counts as blank.
                var range = (row.Cells[0].Value as string ?? "").Trim();
                if (range.Length == 0)
                    errors.Add("A range price has no range name.");
                else
                    record.RangePrices[range] = ReadPrice("Range " + range, row.Cells[1].Value as string ?? "", errors);
            }
            return record;
        }

        /// <summary>
        /// Accepts only non-negative invariant integers: " 600 " gives 600, while "-5" and "60.5"
        /// each add a message and give 0.
        /// </summary>
        private int ReadSize(string field, List<string> errors)
        {
            var text = _fieldBoxes[field].Text.Trim();
            if (text.Length == 0)
                return 0;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) && value >= 0)
                return value;
            errors.Add($"{field} \"{text}\" is not a size in millimetres.");
            return 0;
        }

        /// <summary>
        /// Parses with currency rules in the record's format: "1,234.50" in a US-style format gives
        /// 123450, "12.345" rounds to even and gives 1234, and a negative value adds a message.
        /// </summary>
        private long ReadPrice(string field, string text, List<string> errors)
        {
            text = text.Trim();
            if (text.Length == 0)
                return 0;
            var formatProvider = _record?.FormatProvider ?? CultureInfo.CurrentCulture;
            if (decimal.TryParse(text, NumberStyles.Currency, formatProvider, out var value) && value >= 0)
                return (long) Math.Round(value * 100);
            errors.Add($"{field} \"{text}\" is not a price.");
            return 0;
        }

        /// <summary>
        /// Writes cents as a two-decimal amount with no currency sign, so 1999 becomes "19.99" with
        /// the culture's decimal separator.
        /// </summary>
        private string PriceText(long cents)
        {
            return (cents / 100m).ToString("0.00", _record?.FormatProvider ?? CultureInfo.CurrentCulture);
        }

        private void RaiseChanged(string fieldName)
        {
            // Only a change of what was shown counts: controls may raise change events as their windows are made.
            if (!_populating && _editable && CurrentValues() != _shownValues)
                OnNonJalnetixPricingRecordControlChanged?.Invoke(this, new NonJalnetixPricingRecordControlChangedEventArgs(fieldName));
        }
    }
}
