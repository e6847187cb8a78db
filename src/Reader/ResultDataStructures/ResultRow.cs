/*
 * Defines the base result row: one data point tied to well, plate, sample and wavelengths, whose
 * number lives in the ÜberValue Value. Subclasses override GetValue to expose their own fields by
 * ResultField. Rows are identified by Id alone, which the constructor generates and every clone
 * replaces, so a copy never equals its source. Clone keeps the runtime subclass, CloneBase builds
 * a plain ResultRow through Construct, and both finish in InitClone.
 */
using System;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class ResultRow
    {
        public ResultRow()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public Guid? ResultId { get; set; }

        public Well Well { get; set; }

        public Replicate Replicate { get; set; }

        public string ReplicateString { get; set; }

        public Sample Sample { get; set; }

        public List<SampleGroup> SampleGroups { get; set; }

        public Sample SpecificBlank { get; set; }

        public bool IsSpecificBlank { get; set; }

        public double DilutionFactor { get; set; }

        public double Concentration { get; set; }

        public double MeasurementTime { get; set; }

        public int ExcitationWavelength { get; set; }

        public int EmissionWavelength { get; set; }

        public int Iteration { get; set; }

        public Plate Plate { get; set; }

        public int WellPointX { get; set; }

        public int WellPointY { get; set; }

        public bool Disabled { get; set; }

        public bool Saturated { get; set; }
        
        public double ParentValue { get; set; }

        /// <summary>
        /// This class wraps the double value of a ResultRow object. The
        /// result value is either assigned by an assay reader (employing
        /// specific assay knowledge), or calculated afterwards in a step.
        /// </summary>
        public ÜberValue Value { get; set; }

        /// <summary>
        /// Creates a new T and copies each public property of F whose name and type also exist on T
        /// with a public setter and no index parameters. Id is skipped so the constructor's fresh
        /// Guid survives. Value is replaced by an empty ÜberValue (NaN, NotDefined) instead of
        /// being shared with the source.
        /// </summary>
        public static T Construct<F, T>(F basetype) where T : F, new()
        {
            T deriveType = new T();

            foreach (var baseProp in typeof(F).GetProperties())
            {
                if (baseProp.Name == "Id")
                {
                    continue;
                }

                var deriveProp = typeof(T).GetProperty(baseProp.Name, baseProp.PropertyType);
                if (deriveProp != null && deriveProp.GetSetMethod() != null &&
                    baseProp.GetIndexParameters().Length == 0 && deriveProp.GetIndexParameters().Length == 0)
                {
                    if (baseProp.Name == "Value")
                    {
                        var ux = new ÜberValue() { Value = double.NaN, ResultValueType = ResultValueTypes.NotDefined };
                        deriveProp.SetValue(deriveType, ux, null);
                    }
                    else
                    {
                        object val = deriveProp.GetValue(basetype, null);
                        deriveProp.SetValue(deriveType, val, null);
                    }
                }
            }
            return deriveType;
        }

        public ResultRow Clone(bool isNew)
        {
            // MemberwiseClone keeps the runtime subclass and its fields, but shares reference
            // members such as Well, Sample and SampleGroups with the original.
            var res = (ResultRow)this.MemberwiseClone();
            InitClone(res, isNew);

            return res;
        }

        public ResultRow CloneBase(bool isNew)
        {
            var res = Construct<ResultRow, ResultRow>(this);
            InitClone(res, isNew);
            return res;
        }

        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public virtual double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.Absorbance:
                    return (Value == null ? 0 : Value.Value);
                case ResultField.MeasurementTime:
                    return MeasurementTime;
                default: throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }


        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        /// <summary>
        /// Equality and hashing use Id alone, so rows with different contents but the same Id are
        /// equal in sets and dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ResultRow))
            {
                return false;
            }

            return Id == ((ResultRow)obj).Id;
        }

        private ResultRow InitClone(ResultRow clone, bool isNew)
        {
            clone.Id = Guid.NewGuid();
            // With isNew, the clone starts without a value or wavelengths. Otherwise the source's
            // current value becomes the clone's ParentValue, and Value gets its own ÜberValue
            // copy. For example, a source Value of 0.8 gives ParentValue 0.8 and an independent
            // Value of 0.8, so editing one does not change the other.
            if (isNew)
            {
                clone.ParentValue = double.NaN;
                clone.Value = null;
                clone.ExcitationWavelength = 0;
                clone.EmissionWavelength = 0;
            }
            else
            {
                clone.ParentValue = this.Value == null ? double.NaN : this.Value.Value;
                clone.Value = this.Value == null ? null : new ÜberValue()
                {
                    Value = this.Value.Value,
                    Unit = this.Value.Unit,
                    ResultValueType = this.Value.ResultValueType
                };
            }

            return clone;
        }
    }
}
