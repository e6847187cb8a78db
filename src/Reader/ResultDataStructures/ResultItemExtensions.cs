/*
 * Extension helpers for result items, rows and wavelength info. ResultDataToDataTable flattens an
 * item's rows into a fixed table of fifteen columns. The GroupResultRowsBySampleGroup overloads
 * all funnel into one method that buckets rows by sample-group id. The wavelength helpers expand,
 * narrow or bound a WavelengthInfo. GenerateSampleVariables groups rows by sample and passes each
 * group to a private builder. The BasicValueCheck overloads turn one row, or a pair of rows, into
 * ResultRowState flags.
 */
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public static class ResultItemExtensions
    {
        public static DataTable ResultDataToDataTable(this ResultItem item)
        {
            DataTable dataTable = new DataTable("ResultData");
            // Rows are listed by sample name and then by replicate string, so the replicates of
            // one sample sit together in the table.
            List<ResultRow> rows = item.ResultData.OrderBy(row => row.Sample.Name).ThenBy(row => row.ReplicateString).ToList();

            try
            {
                // The column names declared here are also the keys the filling loop below writes
                // to, so a renamed column must be renamed in both places.
                DataColumn column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "Plate";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "Well";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "SampleName";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "Replicate";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "Sp.Blank";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "SampleType";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.String");
                column.ColumnName = "Group";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "Conc.";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "Dil.Factor";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "WL-Ex";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "WL-Em";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Int32");
                column.ColumnName = "Iteration";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "P-value";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Double");
                column.ColumnName = "C-value";
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = Type.GetType("System.Boolean");
                column.ColumnName = "Disabled";
                dataTable.Columns.Add(column);

                //datatable is created now add rows
                foreach (ResultRow row in rows)
                {
                    DataRow destinationRow = dataTable.NewRow();
                    // Wells are shown as a row letter plus a two-digit column (see GetWellIndex).
                    // Rows without a well show a dash.
                    string well = row.Well == null ? "-" : GetWellIndex(row.Well.WellLocationX, row.Well.WellLocationY);

                    destinationRow["Well"] = well;
                    destinationRow["Plate"] = row.Plate;
                    destinationRow["SampleType"] = row.Sample.SampleType.ToString();
                    // Group names are joined with slashes and the trailing slash is trimmed.
                    // Groups A and B give "A/B", and a row with no groups gives an empty string.
                    string groupsString = string.Empty;
                    foreach (SampleGroup group in row.SampleGroups)
                    {
                        groupsString += group.Name + "/";
                    }

                    if (groupsString.Length != 0)
                    {
                        groupsString = groupsString.Remove(groupsString.Length - 1);
                    }

                    destinationRow["Group"] = groupsString;
                    destinationRow["Disabled"] = row.Disabled;
                    destinationRow["SampleName"] = row.Sample.Name;
                    destinationRow["Replicate"] = row.ReplicateString;
                    destinationRow["Sp.Blank"] = row.SpecificBlank == null ? "-" : row.SpecificBlank.Name;
                    destinationRow["Conc."] = row.Concentration;
                    destinationRow["Dil.factor"] = row.DilutionFactor;
                    destinationRow["WL-Ex"] = row.ExcitationWavelength;
                    destinationRow["WL-Em"] = row.EmissionWavelength;
                    destinationRow["Iteration"] = row.Iteration;
                    destinationRow["P-value"] = row.ParentValue;
                    // A null computed value is stored as NaN, so every row has a number in this
                    // double column.
                    destinationRow["C-value"] = row.Value == null ? double.NaN : row.Value.Value;
                    dataTable.Rows.Add(destinationRow);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the table is rethrown as a plain Exception whose text
                // carries the original message.
                throw new Exception(string.Format("Error creating DataTable for ResultData:\n{0}", ex.Message));
            }

            return dataTable;
        }

        /// <summary>
        /// In these convenience overloads, a null includedGroups means every group is included, and
        /// the out list is thrown away when the caller does not ask for it.
        /// </summary>
        public static Dictionary<Guid, List<ResultRow>> GroupResultRowsBySampleGroup(this List<ResultRow> rows)
        {
            List<SampleGroup> dummyGroupsList;
            return rows.GroupResultRowsBySampleGroup(null, out dummyGroupsList);
        }

        public static Dictionary<Guid, List<ResultRow>> GroupResultRowsBySampleGroup(this List<ResultRow> rows, List<SampleGroup> includedGroups)
        {
            List<SampleGroup> dummyGroupsList;
            return rows.GroupResultRowsBySampleGroup(includedGroups, out dummyGroupsList);
        }

        public static Dictionary<Guid, List<ResultRow>> GroupResultRowsBySampleGroup(this List<ResultRow> rows, out List<SampleGroup> sampleGroups)
        {
            return rows.GroupResultRowsBySampleGroup(null, out sampleGroups);
        }

        /// <summary>
        /// A row goes into the list of every group it belongs to, so one row can appear under
        /// several keys, and a row with no group appears under none. An empty includedGroups list
        /// admits no group at all, unlike null. sampleGroups gets each group once, at the point it
        /// is first met.
        /// </summary>
        public static Dictionary<Guid, List<ResultRow>> GroupResultRowsBySampleGroup(this List<ResultRow> rows, List<SampleGroup> includedGroups, out List<SampleGroup> sampleGroups)
        {
            Dictionary<Guid, List<ResultRow>> rowsByGroupId = new Dictionary<Guid, List<ResultRow>>();
            sampleGroups = new List<SampleGroup>();

            foreach (ResultRow row in rows)
            {
                foreach (SampleGroup group in row.SampleGroups)
                {
                    // Membership is tested by Id, so a filter list built from other SampleGroup
                    // instances still matches.
                    if (includedGroups == null || includedGroups.Exists(fg => fg.Id == group.Id))
                    {
                        if (rowsByGroupId.Keys.Contains(group.Id))
                        {
                            rowsByGroupId[group.Id].Add(row);
                        }
                        else
                        {
                            rowsByGroupId.Add(group.Id, new List<ResultRow> { row });
                            sampleGroups.Add(group);
                        }
                    }
                }
            }

            return rowsByGroupId;
        }

        /// <summary>
        /// Expands any wavelength format into excitation/emission pairs, using 0 for the unused
        /// side, and returns them sorted by excitation and then emission. Example: multiple
        /// emission wavelengths 520 and 450 give (0,450), (0,520). Formats not handled in the
        /// switch give an empty list.
        /// </summary>
        public static List<WavelengthPair> ToWavelengthPairList(this WavelengthInfo wavelengthInfo)
        {
            List<WavelengthPair> wlPairs = new List<WavelengthPair>();
            switch (wavelengthInfo.WavelengthFormat)
            {
                case WavelengthFormat.SingleWavelength:
                    // Wavelength must have a value for this format, because reading .Value on an
                    // empty nullable throws InvalidOperationException. A missing
                    // SingleWavelengthType counts as excitation.
                    int wavelength = wavelengthInfo.Wavelength.Value;
                    bool isEmission = wavelengthInfo.SingleWavelengthType.HasValue && wavelengthInfo.SingleWavelengthType.Value == WavelengthType.Emission;
                    wlPairs.Add(new WavelengthPair(isEmission ? 0 : wavelength, isEmission ? wavelength : 0));
                    break;
                case WavelengthFormat.SingleWavelengthPair:
                    wlPairs.Add(new WavelengthPair(wavelengthInfo.WavelenghtPair.Ex, wavelengthInfo.WavelenghtPair.Em));
                    break;
                case WavelengthFormat.MultipleWavelength:
                    // As with a single wavelength, a missing MultiWavelengthType counts as
                    // excitation.
                    if (wavelengthInfo.MultiWavelengthType.HasValue && wavelengthInfo.MultiWavelengthType.Value == WavelengthType.Emission)
                    {
                        wlPairs = wavelengthInfo.Wavelengths.Select(x => new WavelengthPair(0, x)).ToList();
                    }
                    else
                    {
                        wlPairs = wavelengthInfo.Wavelengths.Select(x => new WavelengthPair(x, 0)).ToList();
                    }

                    break;
                case WavelengthFormat.MultipleWavelengthPair:
                    wlPairs = wavelengthInfo.WavelengthPairs.ToList();
                    break;
                default:
                    break;
            }

            return wlPairs.OrderBy(x => x.Ex).ThenBy(x => x.Em).ToList();
        }

        /// <summary>
        /// Narrows a multi-wavelength info to the requested wavelength or pair when it is present.
        /// Otherwise, and for every other format, the same instance is returned unchanged. A null
        /// argument is taken as 0.
        /// </summary>
        public static WavelengthInfo FilterWavelengths(this WavelengthInfo wavelengthInfo, int? excitationWavelength, int? emissionWavelength)
        {
            WavelengthInfo newWli = wavelengthInfo;
            var type = wavelengthInfo.WavelengthFormat;

            int exc = excitationWavelength.HasValue ? excitationWavelength.Value : 0;
            int emi = emissionWavelength.HasValue ? emissionWavelength.Value : 0;
            switch (type)
            {
                case WavelengthFormat.MultipleWavelength:
                    if (wavelengthInfo.MultiWavelengthType.HasValue && wavelengthInfo.MultiWavelengthType.Value == WavelengthType.Emission)
                    {
                        // Emission-type lists are searched only for the emission argument, and
                        // other lists only for the excitation argument. The other argument still
                        // goes into the new WavelengthInfo as given, or as 0.
                        if (wavelengthInfo.Wavelengths.Any(x => x == emi))
                        {
                            newWli = new WavelengthInfo(exc, emi);
                        }
                    }
                    else
                    {
                        if (wavelengthInfo.Wavelengths.Any(x => x == exc))
                        {
                            newWli = new WavelengthInfo(exc, emi);
                        }
                    }

                    break;
                case WavelengthFormat.MultipleWavelengthPair:
                    // SingleOrDefault throws InvalidOperationException if more than one stored
                    // pair matches both values.
                    WavelengthPair pair = wavelengthInfo.WavelengthPairs.SingleOrDefault(x => x.Ex == exc && x.Em == emi);
                    if (pair != null)
                    {
                        newWli = new WavelengthInfo(pair);
                    }

                    break;
            }

            return newWli;
        }

        /// <summary>
        /// Returns (minStart, maxStart, minEnd, maxEnd), the bounds for choosing a start and end
        /// wavelength inside the spectrum, and prefers the excitation spectrum. Except for
        /// Subtraction, a proposed end caps the start and a proposed start raises the end's lower
        /// bound. Example: spectrum 300–700 with proposed start 400 and end 600 gives (300, 600,
        /// 400, 700); with Subtraction it gives (300, 700, 300, 700).
        /// </summary>
        public static Tuple<int, int, int, int> GetSpectralStartEndMinMaxRanges(this WavelengthInfo wli, CalculationType calculationType, int? proposedStartValue = null, int? proposedEndValue = null)
        {
            if (!wli.IsSpectrum)
            {
                // return default full range
                return new Tuple<int, int, int, int>(200, 1000, 200, 1000);
            }
            else
            {
                SpectrumInfo spectrum = wli.ExcitationSpectrum ?? wli.EmissionSpectrum;
                int minStart = spectrum.Start;
                int maxStart = calculationType != CalculationType.Subtraction && proposedEndValue.HasValue ? Math.Min(proposedEndValue.Value, spectrum.End) : spectrum.End;

                int maxEnd = spectrum.End;
                int minEnd = calculationType != CalculationType.Subtraction && proposedStartValue.HasValue ? Math.Max(proposedStartValue.Value, spectrum.Start) : spectrum.Start;
                return new Tuple<int, int, int, int>(minStart, maxStart, minEnd, maxEnd);
            }
        }

        /// <summary>
        /// Generates all possible sample variables given the list of result rows
        /// </summary>
        /// <param name="rows">list of replicate rows to compute variables for</param>
        public static List<SampleVariable> GenerateSampleVariables(this List<ResultRow> rows)
        {
            // Rows are grouped by their Sample under its default equality, so replicates are
            // handled together only when their Sample objects compare equal. Samples keep the
            // order in which they first appear.
            IEnumerable<IGrouping<Sample, ResultRow>> rowsBySample = rows.GroupBy(x => x.Sample);
            List<SampleVariable> newSampleVariables = new List<SampleVariable>();

            foreach (var sampleRowsGroup in rowsBySample)
            {
                List<SampleVariable> samplVars = sampleRowsGroup.ToList().CreateSampleRelatedSampleVariables();
                newSampleVariables.AddRange(samplVars);
            }
            
            return newSampleVariables;
        }

        /// <summary>
        /// Builds flags that show why a row's value may be unusable: disabled, saturated, null,
        /// infinite or NaN. A row with none of these returns exactly ValueOK, and any problem flag
        /// removes ValueOK, so callers can test for ValueOK by equality. A null row returns
        /// ResultRowNull at once.
        /// </summary>
        public static ResultRowState BasicValueCheck(this ResultRow row)
        {
            ResultRowState state = ResultRowState.ValueOK;
            if (row == null) return ResultRowState.ResultRowNull;

            if (row.Disabled)
            {
                state |= ResultRowState.Disabled;
            }

            if (row.Saturated)
            {
                state |= ResultRowState.Saturated;
            }

            if (row.Value == null)
            {
                state |= ResultRowState.ValueNull;
            }
            else
            {
                if (double.IsPositiveInfinity(row.Value.Value)) { state |= ResultRowState.PosInfinity; }

                if (double.IsNegativeInfinity(row.Value.Value)) { state |= ResultRowState.NegInfinity; }

                if (double.IsNaN(row.Value.Value)) { state |= ResultRowState.NaN; }
            }

            if (state != ResultRowState.ValueOK)
            {
                state &= ~ResultRowState.ValueOK; // eliminate ValueOK state tu stay fully compatible with old indicator behavior
            }

            return state;
        }

        /// <summary>
        /// Merges the flags of both rows and keeps ValueOK only when both rows are OK. Example: a
        /// disabled row and an OK row give Disabled|ValueOK, and then ValueOK is removed to leave
        /// Disabled. Either row may be null, since the single-row check handles null.
        /// </summary>
        public static ResultRowState BasicValueCheck(this ResultRow row, ResultRow other)
        {
            ResultRowState tocheck = row.BasicValueCheck();

            bool rowIsValueOK = tocheck == ResultRowState.ValueOK;

            ResultRowState otherBasicValueCheck = other.BasicValueCheck();
            bool otherIsValueOK = otherBasicValueCheck == ResultRowState.ValueOK;

            ResultRowState state = tocheck | otherBasicValueCheck;

            if ((rowIsValueOK && !otherIsValueOK) || (!rowIsValueOK && otherIsValueOK)) // not both OK - eliminate ValueOK state
            {
                state &= ~ResultRowState.ValueOK;
            }

            return state;
        }

        /// <summary>
        /// Builds one average variable over all of the sample's rows and, for two or more rows, one
        /// variable per row. Variables whose IsValid is false are left out, and the result is
        /// sorted by Symbol.
        /// </summary>
        private static List<SampleVariable> CreateSampleRelatedSampleVariables(this List<ResultRow> sampleRows)
        {
            List<SampleVariable> sampleVariables = new List<SampleVariable>();

            SampleVariable avgVar = new SampleVariable(sampleRows, VariableType.SampleAverage);
            if (avgVar.IsValid)
            {
                sampleVariables.Add(avgVar);
            }

            // only do the reference vars if the number of replicates is larger than 1
            if (sampleRows.Count > 1)
            {
                foreach (ResultRow resRow in sampleRows)
                {
                    SampleVariable resRowVar = new SampleVariable(resRow);
                    if (resRowVar.IsValid)
                    {
                        sampleVariables.Add(resRowVar);
                    }
                }
            }

            return sampleVariables.OrderBy(x => x.Symbol).ToList();
        }

        private static string GetWellIndex(int x, int y)
        {
            // Converts zero-based coordinates to plate notation: y picks a letter counting up from
            // 'A' (char 65), and x+1 becomes a two-digit column. Example: x=11, y=7 gives H12.
            return string.Format("{0}{1}", Convert.ToChar(65 + y), (x + 1).ToString("D2"));
        }
    }
}
