/*
 * Defines summary-view items for dose-response and standard-curve calculations. Each tags its
 * SummaryItem base with a type and sets RelatedId to the calculation step's Id. The short
 * constructors start with empty column and row lists. A standard-curve item also records a sample
 * group and hands out a handle carrying it, so handles for the same step but different sample
 * groups compare unequal.
 */
using System;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

/*
 * Here you find data structures used in the summary view
 */
namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class DoseResponseSummaryItem : SummaryItem
    {
        public DoseResponseSummaryItem(IDoseResponseCalculation doseResponse, IList<Tuple<String, String>> fixedColumns, 
            IList<Tuple<String, String>> stepColumns, IList<IDictionary<String, SummaryCell>> rows) 
            : base(SummaryItemType.DoseResponse, fixedColumns, stepColumns, rows)
        {
            // The calculation must be non-null, since its Step.Id is read before it is stored.
            this.RelatedId = doseResponse.Step.Id;
            this.DoseResponse = doseResponse;
        }

        public DoseResponseSummaryItem(IDoseResponseCalculation doseResponse)
            : this(doseResponse, new List<Tuple<String, String>>(), new List<Tuple<String, String>> (),
                new List<IDictionary<String, SummaryCell>>())
        {    

        }

        public IDoseResponseCalculation DoseResponse { get; private set; }
    }


    public class StandardCurveSummaryItem : SummaryItem
    {
        public StandardCurveSummaryItem(IStandardCurveCalculation standardCurve, Guid sampleGroupId, IList<Tuple<String, String>> fixedColumns,
            IList<Tuple<String, String>> stepColumns, IList<IDictionary<String, SummaryCell>> rows)
            : base(SummaryItemType.StandardCurve, fixedColumns, stepColumns, rows)
        {
            this.RelatedId = standardCurve.Step.Id;
            this.StandardCurve = standardCurve;
            this.SampleGroupId = sampleGroupId;
        }

        public StandardCurveSummaryItem(IStandardCurveCalculation standardCurve, Guid sampleGroupId)
            : this(standardCurve, sampleGroupId, new List<Tuple<String, String>>(), new List<Tuple<String, String>>(), 
                new List<IDictionary<String, SummaryCell>>())
        {
        }

        public Guid SampleGroupId { get; private set; }
        public IStandardCurveCalculation StandardCurve { get; private set; }

        /// <summary>
        /// Overriding the handle factory is what makes the sample group part of an item's identity
        /// in handle comparisons.
        /// </summary>
        protected override SummaryItemHandle GetHandle()
        {
            return new StandardCurveSummaryItemHandle(this);
        }
    }


    public class StandardCurveSummaryItemHandle : SummaryItemHandle
    {
        public StandardCurveSummaryItemHandle(StandardCurveSummaryItem item) : base(item)
        {
            SampleGroupId = item.SampleGroupId;  
        }

        public Guid SampleGroupId { get; set; }

        /// <summary>
        /// Equality needs the other object to be this handle type, to pass the base comparison and
        /// to carry the same SampleGroupId. The XOR hash below combines both parts, so equal
        /// handles hash equally.
        /// </summary>
        public override bool Equals(object obj)
        {
            StandardCurveSummaryItemHandle item = obj as StandardCurveSummaryItemHandle;
            if (item == null)
            {
                return false;
            }

            if (base.Equals(obj))
            {
                return this.SampleGroupId.Equals(item.SampleGroupId);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ SampleGroupId.GetHashCode();
        }
    }
}
