/*
 * Holds one set of result rows, together with how they were measured and a store of calculated
 * values for each variable. The wavelength shape (spectral, multi, single, none) is read from
 * WavelengthInfo, and each of those properties returns false when WavelengthInfo is null. The
 * pseudo properties group ResultData on one axis to find rows that vary along an axis the item was
 * not declared to have. SetResultDataType keeps the error flag and the calculated flags from
 * existing together, and CloneWithoutResults copies only the settings.
 */
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class ResultItem
    {
        public ResultItem()
        {
            this.ResultData = new List<ResultRow>();
            this.CalculatedExpressions = new Dictionary<string, List<double>>();
        }

        public List<ResultRow> ResultData { get; set; }

        /// <summary>
        /// Key is a measurement variable (as defined in a calculation item), value is the list of values computed for that variable.
        /// </summary>
        public Dictionary<string, List<double>> CalculatedExpressions { get; set; }

        public MeasurementSuperTechnologyType TechnologyType { get; set; }

        public ResultDataType ResultDataType { get; set; }

        public WavelengthInfo WavelengthInfo { get; set; }

        public bool IsSpectral
        {
            get
            {
                return this.WavelengthInfo == null ? false : this.WavelengthInfo.IsSpectrum;
            }
        }

        public bool IsMultiWavelength
        {
            get
            {
                return this.WavelengthInfo == null ? false : this.WavelengthInfo.IsMultiWavelength;
            }
        }

        public bool IsSingleWavelength
        {
            get
            {
                return this.WavelengthInfo == null ? false : this.WavelengthInfo.IsSingleWavelength;
            }
        }

        public bool IsNoWavelength
        {
            get
            {
                return this.WavelengthInfo == null ? false : this.WavelengthInfo.WavelengthFormat == WavelengthFormat.None;
            }
        }

        public bool IsMultipoint { get; set; }

        public bool IsKinetic { get; set; }

        public bool IsPolarization { get; set; }

        /// <summary>
        /// This is true when the item is not declared kinetic but its rows span more than one
        /// Iteration. Example: iterations 1, 1, 2 form two groups, so it returns true. Null or
        /// empty ResultData gives false.
        /// </summary>
        public bool IsPseudoKinetic
        {
            get
            {
                if (this.IsKinetic || this.ResultData == null || this.ResultData.Count == 0)
                {
                    return false;
                }
                else
                {
                    var grouping = this.ResultData.GroupBy(row => row.Iteration);
                    return grouping.Count() > 1;
                }
            }
        }

        /// <summary>
        /// This is true for a non-spectral item with single-wavelength or no-wavelength info whose
        /// rows carry more than one distinct excitation/emission pair. The anonymous-type key
        /// compares both wavelengths by value.
        /// </summary>
        public bool IsPseudoSpectral
        {
            get
            {
                if (this.IsSpectral || this.ResultData == null || this.ResultData.Count == 0)
                {
                    return false;
                }
                else
                {
                    if (this.WavelengthInfo == null || this.WavelengthInfo.IsMultiWavelength)
                    {
                        return false;
                    }
                    else
                    {
                        var grouping = this.ResultData.GroupBy(row => new { row.ExcitationWavelength, row.EmissionWavelength });
                        return grouping.Count() > 1;
                    }
                }
            }
        }

        /// <summary>
        /// This applies the same test to well points: more than one distinct (WellPointX,
        /// WellPointY) among the rows of an item not declared multipoint.
        /// </summary>
        public bool IsPseudoMultipoint
        {
            get
            {
                if (this.IsMultipoint || this.ResultData == null || this.ResultData.Count == 0)
                {
                    return false;
                }
                else
                {
                    var grouping = this.ResultData.GroupBy(row => new { row.WellPointX, row.WellPointY });
                    return grouping.Count() > 1;
                }
            }
        }

        /// <summary>
        /// Only the measurement settings and ResultDataType are carried over. The new item's
        /// ResultData and CalculatedExpressions are the empty collections from the constructor.
        /// </summary>
        public ResultItem CloneWithoutResults()
        {
            return new ResultItem() { TechnologyType = this.TechnologyType, ResultDataType = this.ResultDataType, WavelengthInfo = this.WavelengthInfo, IsMultipoint = this.IsMultipoint, IsKinetic = this.IsKinetic, IsPolarization = this.IsPolarization };
        }

        /// <summary>
        /// Sets ResultDataType flags
        /// </summary>
        /// <param name="type">type to add</param>
        public void SetResultDataType(ResultDataType type, bool clearAllOtherFlags = false)
        {
            // With clearAllOtherFlags set, the given value replaces every flag. Otherwise
            // HasErrors replaces everything, NoDataReduction is added without touching the other
            // flags, and any other type first drops HasErrors and then adds WasCalculated together
            // with the type. Example: starting from HasErrors, NoDataReduction gives
            // HasErrors|NoDataReduction, while WasCalculated gives WasCalculated alone.
            if (clearAllOtherFlags)
            {
                this.ResultDataType = type;
            }
            else
            {
                if (type == ResultDataType.HasErrors)
                {
                    this.ResultDataType = ResultDataType.HasErrors; // errors will not be combined with OK
                }
                else
                {
                    if (type == ResultDataType.NoDataReduction)
                    {
                        this.ResultDataType |= type; // just add
                    }
                    else
                    {
                        if (this.ResultDataType.HasFlag(ResultDataType.HasErrors))
                        {
                            this.ResultDataType &= ~ResultDataType.HasErrors;
                        }

                        if (type == ResultDataType.WasCalculated) // no need to add "WasCalculated" flag
                        {
                            this.ResultDataType |= ResultDataType.WasCalculated;
                        }
                        else
                        {
                            this.ResultDataType |= ResultDataType.WasCalculated;
                            this.ResultDataType |= type;
                        }
                    }
                }
            }
        }
    }
}
