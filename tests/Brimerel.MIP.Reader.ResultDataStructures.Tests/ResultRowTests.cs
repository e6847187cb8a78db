/*
 * Tests ResultRow and its subtypes: which ResultField each row type reads through GetValue and
 * which it refuses, the curve-fit residual, Clone, CloneBase and Construct, equality of rows and
 * of ÜberValue, and the state flags that BasicValueCheck reports for one row or for a pair.
 */
using System;
using Brimerel.MIP.Platform.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class ResultRowTests
    {
        /// <summary>
        /// Sets the main value to 1, so in the GetValue cases the field mapped to it reads 1 and
        /// the other fields read 2, 3 and so on.
        /// </summary>
        private static ÜberValue One()
        {
            return new ÜberValue { Value = 1 };
        }

        [Fact]
        public void GetValueReadsTheFieldsOfEachRowTypeAndRefusesOthers()
        {
            // each row's fields, in order, read 1, 2, 3, ...; the last field is one the row does not hold
            var cases = new Tuple<ResultRow, ResultField[]>[]
            {
                Tuple.Create(new ResultRow { Value = One(), MeasurementTime = 2 },
                    new[] { ResultField.Absorbance, ResultField.MeasurementTime, ResultField.ResultValue }),
                Tuple.Create<ResultRow, ResultField[]>(new PhotometricResultRow { Value = One(), Transmittance = 2, Absorbance = 3 },
                    new[] { ResultField.ResultValue, ResultField.ResultTransmittance, ResultField.ResultAbsorbance, ResultField.Absorbance }),
                Tuple.Create<ResultRow, ResultField[]>(new NormalizationResultRow { Value = One(), ReferenceValue = 2 },
                    new[] { ResultField.ResultValue, ResultField.NormalizationReferenceValue, ResultField.ParentValue }),
                Tuple.Create<ResultRow, ResultField[]>(new KineticReductionResultRow { Value = One(), AVG = 2, SD = 3, CV = 4 },
                    new[] { ResultField.ResultValue, ResultField.ResultAverage, ResultField.ResultSD, ResultField.ResultCV, ResultField.AVG }),
                Tuple.Create<ResultRow, ResultField[]>(new AverageRowSDCVResultRow { Value = One(), AVG = 2, SD = 3, CV = 4 },
                    new[] { ResultField.ParentValue, ResultField.AVG, ResultField.SD, ResultField.CV, ResultField.ResultAverage }),
                Tuple.Create<ResultRow, ResultField[]>(new BlankSubtractionResultRow { Value = One(), BlankValue = 2 },
                    new[] { ResultField.ParentValue, ResultField.BlankValue, ResultField.Absorbance }),
                Tuple.Create<ResultRow, ResultField[]>(new DoseResponseResultRow { Value = One(), EDLevel = 2 },
                    new[] { ResultField.ParentValue, ResultField.EDLevel, ResultField.MeasurementTime }),
                Tuple.Create<ResultRow, ResultField[]>(new PLCResultRow { Value = One(), BlankValue = 2, BlankedAbs = 3, CorrectedAbs = 4, CalculatedConcentration = 5 },
                    new[] { ResultField.Absorbance, ResultField.BlankValue, ResultField.BlankedAbs, ResultField.CorrectedAbs, ResultField.CalculatedConcentration, ResultField.ParentValue }),
                Tuple.Create<ResultRow, ResultField[]>(new CurveFitResultRow { Value = One(), MeasurementTime = 2, FittedSignal = 3, FittedConcentration = 4 },
                    new[] { ResultField.Absorbance, ResultField.MeasurementTime, ResultField.FittedSignal, ResultField.FittedConcentration, ResultField.AVG }),
                Tuple.Create<ResultRow, ResultField[]>(new CurveFitAverageRow { AVG = 1, SD = 2, CV = 3, FittedSignal = 4, FittedConcentration = 5 },
                    new[] { ResultField.AVG, ResultField.SD, ResultField.CV, ResultField.FittedSignal, ResultField.FittedConcentration, ResultField.ResultValue }),
            };

            // The same field name maps to different properties per row type. On the base row
            // Absorbance reads the main value and ResultValue is refused; on the photometric row
            // it is the other way round.
            foreach (var c in cases)
            {
                // Stops one short of the end, because the last field is checked for refusal
                // instead.
                for (int i = 0; i < c.Item2.Length - 1; i++)
                {
                    // i + 1 is the expected reading. For the blank subtraction row, ParentValue
                    // gives 1 from its Value and BlankValue gives 2.
                    Assert.Equal(i + 1, c.Item1.GetValue(c.Item2[i]));
                }

                // A field the row type does not hold must throw NotSupportedException rather than
                // return a default.
                Assert.Throws<NotSupportedException>(() => c.Item1.GetValue(c.Item2[c.Item2.Length - 1]));
            }

            // With nothing set, a photometric row must read 0 for its result value and
            // transmittance, while a kinetic reduction row reads NaN for its average.
            Assert.Equal(0, new PhotometricResultRow().GetValue(ResultField.ResultValue));
            Assert.Equal(0, new PhotometricResultRow().GetValue(ResultField.ResultTransmittance));
            Assert.True(double.IsNaN(new KineticReductionResultRow().GetValue(ResultField.ResultAverage)));
        }

        [Fact]
        public void ResidualIsParentValueLessFittedSignalAndNaNForNaNOrInfiniteValues()
        {
            // Residual is ParentValue minus FittedSignal, so 5 - 2 gives 3.
            Assert.Equal(3, new CurveFitResultRow { ParentValue = 5, FittedSignal = 2 }.Residual);
            // NaN or infinity on either side must give NaN, not the infinite difference that plain
            // subtraction would give.
            foreach (var values in new[] { Tuple.Create(double.NaN, 1.0), Tuple.Create(1.0, double.NaN), Tuple.Create(double.PositiveInfinity, 1.0), Tuple.Create(1.0, double.NegativeInfinity) })
            {
                Assert.True(double.IsNaN(new CurveFitResultRow { ParentValue = values.Item1, FittedSignal = values.Item2 }.Residual));
            }
        }

        [Fact]
        public void CloneKeepsTheRowTypeWithANewIdAndTheValueAsParentValue()
        {
            var row = new PhotometricResultRow { Sample = Make.Sample("S1"), ExcitationWavelength = 450, Absorbance = 0.7, Value = new ÜberValue { Value = 0.5, Unit = "OD", ResultValueType = ResultValueTypes.Blanked } };

            // Clone(false) keeps the photometric type and its own fields, such as absorbance and
            // wavelength, but gives a new id.
            var clone = (PhotometricResultRow)row.Clone(false);

            Assert.NotEqual(row.Id, clone.Id);
            // Rows compare by id, so the new id makes the clone unequal to its source.
            Assert.NotEqual(row, clone);
            Assert.Same(row.Sample, clone.Sample);
            Assert.Equal(0.7, clone.Absorbance);
            // The source's Value, 0.5, becomes the clone's ParentValue.
            Assert.Equal(0.5, clone.ParentValue);
            Assert.Equal(row.Value, clone.Value);
            // The clone's ÜberValue equals the source's but is a separate object.
            Assert.NotSame(row.Value, clone.Value);
            Assert.Equal(450, clone.ExcitationWavelength);

            // With no Value, both Clone and CloneBase leave Value null and ParentValue NaN,
            // dropping the source's ParentValue of 2.
            var noValue = new ResultRow { ParentValue = 2 };
            Assert.All(new[] { noValue.Clone(false), noValue.CloneBase(false) }, c => Assert.True(c.Value == null && double.IsNaN(c.ParentValue)));
        }

        [Fact]
        public void CloneAsNewClearsValueParentValueAndWavelengths()
        {
            var row = new ResultRow { ParentValue = 2, ExcitationWavelength = 450, EmissionWavelength = 520, Value = One() };

            // Clone(true) starts the copy as new: Value null, ParentValue NaN and both wavelengths
            // 0, whatever the source held.
            var clone = row.Clone(true);

            Assert.Null(clone.Value);
            Assert.True(double.IsNaN(clone.ParentValue));
            Assert.Equal(0, clone.ExcitationWavelength);
            Assert.Equal(0, clone.EmissionWavelength);
        }

        [Fact]
        public void ConstructAndCloneBaseMakeANewRowOfTheTargetTypeWithTheValueReset()
        {
            var row = new PhotometricResultRow { Sample = Make.Sample("S1"), Well = new Well(), MeasurementTime = 3, Value = One() };

            // Construct builds a row of the second type argument from the source and returns it as
            // the first. The new row is expected to have a new id, the same Sample and Well
            // objects, the measurement time kept, and a fresh value of NaN with type NotDefined.
            var constructed = ResultRow.Construct<ResultRow, BlankSubtractionResultRow>(row);
            var doseResponse = ResultRow.Construct<ResultRow, DoseResponseResultRow>(row);
            var baseRow = row.CloneBase(true);

            Assert.NotEqual(row.Id, constructed.Id);
            Assert.Same(row.Sample, constructed.Sample);
            Assert.Same(row.Well, constructed.Well);
            Assert.Equal(3, constructed.MeasurementTime);
            Assert.True(double.IsNaN(constructed.Value.Value));
            Assert.Equal(ResultValueTypes.NotDefined, constructed.Value.ResultValueType);
            // Built the same way, a dose-response row must have no Well, unlike the blank
            // subtraction row.
            Assert.Null(((ResultRow)doseResponse).Well);
            // CloneBase(true) on a photometric row gives a plain ResultRow, not a subtype.
            Assert.Equal(typeof(ResultRow), baseRow.GetType());
            Assert.NotEqual(row.Id, baseRow.Id);
            Assert.Same(row.Sample, baseRow.Sample);
        }

        [Fact]
        public void RowsAreEqualByIdAndValuesByValueUnitAndType()
        {
            var id = Guid.NewGuid();
            // Equal ids make rows equal, even with different parent values, and give equal hash
            // codes. Two rows made with no id set are unequal, so each needs its own default id.
            Assert.Equal(new ResultRow { Id = id, ParentValue = 1 }, new ResultRow { Id = id, ParentValue = 2 });
            Assert.Equal(new ResultRow { Id = id }.GetHashCode(), new ResultRow { Id = id }.GetHashCode());
            Assert.NotEqual(new ResultRow(), new ResultRow());

            // ÜberValue compares by value, unit and result value type; a change in any one of the
            // three makes it unequal, and Equals(null) is false.
            var value = new ÜberValue { Value = 1, Unit = "OD", ResultValueType = ResultValueTypes.Blanked };
            Assert.Equal(value, new ÜberValue { Value = 1, Unit = "OD", ResultValueType = ResultValueTypes.Blanked });
            Assert.NotEqual(value, new ÜberValue { Value = 2, Unit = "OD", ResultValueType = ResultValueTypes.Blanked });
            Assert.NotEqual(value, new ÜberValue { Value = 1, Unit = "%", ResultValueType = ResultValueTypes.Blanked });
            Assert.NotEqual(value, new ÜberValue { Value = 1, Unit = "OD", ResultValueType = ResultValueTypes.Ratio });
            Assert.False(value.Equals(null));
        }

        [Fact]
        public void BasicValueCheckFlagsEachStateAndValueOKOnlyWhereAllIsWell()
        {
            // BasicValueCheck returns flags. ValueOK comes only when the row and its value exist,
            // the row is neither disabled nor saturated, and the value is finite.
            Assert.Equal(ResultRowState.ValueOK, new ResultRow { Value = One() }.BasicValueCheck());
            // Called on a null reference, so a state can only come back here if BasicValueCheck is
            // an extension method that handles a null row itself.
            Assert.Equal(ResultRowState.ResultRowNull, ((ResultRow)null).BasicValueCheck());
            Assert.Equal(ResultRowState.ValueNull, new ResultRow().BasicValueCheck());
            // Disabled and saturated are reported together as combined flags, not just the first
            // one found.
            Assert.Equal(ResultRowState.Disabled | ResultRowState.Saturated, new ResultRow { Disabled = true, Saturated = true, Value = One() }.BasicValueCheck());
            // NaN, positive infinity and negative infinity each have their own flag.
            Assert.Equal(ResultRowState.NaN, new ResultRow { Value = new ÜberValue { Value = double.NaN } }.BasicValueCheck());
            Assert.Equal(ResultRowState.PosInfinity, new ResultRow { Value = new ÜberValue { Value = double.PositiveInfinity } }.BasicValueCheck());
            Assert.Equal(ResultRowState.NegInfinity, new ResultRow { Value = new ÜberValue { Value = double.NegativeInfinity } }.BasicValueCheck());
        }

        [Fact]
        public void BasicValueCheckOfTwoRowsIsValueOKOnlyWhereBothAre()
        {
            var ok = new ResultRow { Value = One() };
            var nan = new ResultRow { Value = new ÜberValue { Value = double.NaN } };

            // With a second row, the states of both rows are joined. The result is ValueOK only
            // when both rows are OK. A NaN in either row gives NaN whichever row is checked, and a
            // NaN row against a disabled row gives both flags.
            Assert.Equal(ResultRowState.ValueOK, ok.BasicValueCheck(new ResultRow { Value = One() }));
            Assert.Equal(ResultRowState.NaN, ok.BasicValueCheck(nan));
            Assert.Equal(ResultRowState.NaN, nan.BasicValueCheck(ok));
            Assert.Equal(ResultRowState.NaN | ResultRowState.Disabled, nan.BasicValueCheck(new ResultRow { Disabled = true, Value = One() }));
        }
    }
}
