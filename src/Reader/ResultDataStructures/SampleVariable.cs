using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using Brimerel.MIP.Reader.ResultDataStructures.Resources;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public enum VariableType
    {
        SampleAverage,
        Well,
        ColumnAverage,
        Sample,
        SDCV

    }

    /// <summary>
    /// A value taken from one or more result rows that all belong to one sample. The Well type
    /// allows a single row only.
    /// </summary>
    public class SampleVariable
    {
        /// <summary>
        /// Empty rows or rows from different samples throw. Other problems set Error and leave the
        /// sample fields, Value, Values and Symbol at their defaults, so IsValid is false.
        /// </summary>
        public SampleVariable(List<ResultRow> rows, VariableType type)
        {
            this.Type = type;

            // Validate. This function sets error or value and symbol to null.
            if (!ValidateRows(rows))
            {
                return;
            }

            // Compute values and settings
            SetSampleAndWell(rows);
            Evaluate(rows);
            GenerateSymbol();

        }

        /// <summary>
        /// Shortcut for a single well, which always uses the Well type.
        /// </summary>
        public SampleVariable(ResultRow row)
            : this(new List<ResultRow> { row }, VariableType.Well)
        {

        }

        #region public Properties

        public VariableType Type { get; private set; }

        /// <summary>
        /// Valid means: The Symbol and valid and this has no error
        /// </summary>
        public bool IsValid { get { return string.IsNullOrEmpty(Error) && !string.IsNullOrEmpty(Symbol); } }

        /// <summary>
        /// If an during retrieval of values from the result tree, something unexpecte occurred.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// The ID of the sample clicked on.
        /// </summary>
        public Guid SampleId { get; private set; }
        /// <summary>
        /// The Sample name
        /// </summary>
        public string SampleName { get; private set; }

        /// <summary>
        /// The sample type, may be null since it was introduced later and must not exist in protocols.
        /// </summary>
        public SampleType? SampleType { get; private set; }
        /// <summary>
        /// The Well with optional sample name
        /// </summary>
        public Well Well { get; private set; }

        /// <summary>
        /// Is the id of the plate, or null if the sample does not refer to a single plate.
        /// </summary>
        public Guid? PlateId { get; private set; }

        /// <summary>
        /// In fact, the number of rows in that plate, or nul if the sample does not refer to a single plate.
        /// </summary>
        public int? NumberOfRowsInPlate { get; private set; }
        
        /// <summary>
        /// The SampleNameS together with the well location, in form 'A1' for example.
        /// </summary>
        public string Symbol { get; private set; }
        /// <summary>
        /// The value to look at, calculated by the row.
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Am Enumerable where each result is stored, double.NaN for results not available.
        /// For wells, there is one row, for wells across columns eight rows etc.
        /// </summary>
        public IEnumerable<double> Values { get; private set; }

        #endregion

        #region private functions - helpers for data base access

        /// <summary>
        /// Do we have errors in our rows for the variable type?
        /// That checks:
        /// * Null check
        /// * Wether the sample is set and is the same for all rows, 
        /// * wells etc
        /// </summary>
        /// <param name="rows">The rows to test</param>
        /// <returns>Success</returns>
        /// <remarks>Null checks for well and sample included.</remarks>
        private bool ValidateRows(List<ResultRow> rows)
        {
            if (rows.Count == 0)
            {
                throw new Exception("Empty ResultRow list");
            }

            // This does not return early. ValidateSample's result depends on Error being empty, so
            // an error set here still fails the whole check.
            if (rows.Count > 1 && Type == VariableType.Well)
            {
                this.Error = Resources.ResultDataStructures.SampleVariableOnlySingleDataPointPerWellAllowed;
            }

            // Both checks write the shared Error. The && skips the well check once the sample
            // check has failed.
            return ValidateSample(rows) && ValidateWells(rows);
        }

        private bool ValidateSample(List<ResultRow> rows)
        {
            var firstRow = rows.First();

            // A missing sample or sample name is recorded in Error rather than thrown.
            if (firstRow.Sample == null || string.IsNullOrEmpty(firstRow.Sample.Name))
            {
                this.Error = Resources.ResultDataStructures.SampleVariableNoSampleInformation;
            }

            // All rows must apply to the same sample
            if (rows.Any(x=> x.Sample!= firstRow.Sample))
            {
                throw new Exception("Mismatching samples");
            }

            return string.IsNullOrEmpty(Error);
        }
        
        private bool ValidateWells(List<ResultRow> rows)
        {
            var firstRow = rows.First();
            
            Well wl = firstRow.Well;
            // Either every row has a well or none has. A mix counts as invalid data points.
            if (wl == null)
            {
                // Wells should be set for all rows, nor for any rows
                if (rows.Any(r => r.Well != null))
                {
                    this.Error = Resources.ResultDataStructures.SampleVariableInvalidDataPoints;
                }
                   
            }
            else
            {
                // Wells need to be set. 
                if (rows.Any(r => r.Well == null))
                {
                    this.Error = Resources.ResultDataStructures.SampleVariableInvalidDataPoints;
                } else if (rows.GroupBy(r => new {r.Plate, r.Well.WellLocationX, r.Well.WellLocationY}).Any(rg=>rg.Count() != 1))
                {
                    this.Error = Resources.ResultDataStructures.SampleVariableOnlySingleDataPointPerWellAllowed;
                }
            }

            return string.IsNullOrEmpty(this.Error);
        }

        /// <summary>
        /// After validation set sample and well.
        /// </summary>
        /// <param name="rows"></param>
        private void SetSampleAndWell(List<ResultRow> rows)
        {
            var firstRow = rows.First();
            this.SampleId = firstRow.Sample.Id;
            this.SampleName = firstRow.Sample.Name;
            this.SampleType = firstRow.Sample.SampleType;
            // Validation does not check Plate or its PlateTemplate, so the first row must carry
            // both.
            this.PlateId = firstRow.Plate.Id;
            this.NumberOfRowsInPlate = firstRow.Plate.PlateTemplate.WellCountY;

            // Only a single row keeps its well. With several rows Well stays null and the symbol
            // falls back to the sample name alone.
            Well = rows.Count == 1 ? firstRow.Well : null;
        }

        private void Evaluate(List<ResultRow> rows)
        {
            // A missing value becomes NaN, and any NaN makes the average NaN. Example: values 1.0,
            // null, 3.0 give Values [1, NaN, 3] and Value NaN.
            Values = rows.Select(s => s.Value == null ? double.NaN : s.Value.Value).ToList();
            Value = rows.Count == 1 ? Values.First() : Values.Average();

        }

        private void GenerateSymbol()
        {
            // Every type other than Well, and a Well variable without a well, gets a symbol made
            // from the sample name only.
            if (this.Type == VariableType.Well && Well != null)
            {
                // If the plate row count is unknown, 12 is passed instead.
                this.Symbol = ReaderCommonHelpers.ToSymbol(this.SampleName, Well.WellLocationX, Well.WellLocationY,
                    NumberOfRowsInPlate.HasValue ? NumberOfRowsInPlate.Value : 12, ' ');
            }
            else
            {
                this.Symbol = ReaderCommonHelpers.ToSymbol(this.SampleName);
            }
        }
        #endregion

    }
}
