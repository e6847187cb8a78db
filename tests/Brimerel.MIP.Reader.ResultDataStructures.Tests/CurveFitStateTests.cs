/*
 * Checks CurveFitState's error list and its input-valid rule. Adding the same error twice keeps
 * one entry, and ClearErrors empties the list. IsInputValid holds only after IsInputValidated is
 * set, and only while no input error is listed.
 */
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class CurveFitStateTests
    {
        [Fact]
        public void ErrorsAreAddedOnceAndCleared()
        {
            var state = new CurveFitState();

            state.AddError(CurveFitError.LowR2);
            state.AddError(CurveFitError.LowR2);
            Assert.Equal(new[] { CurveFitError.LowR2 }, state.Errors);
            Assert.True(state.HasErrors);

            state.ClearErrors();
            Assert.False(state.HasErrors);
        }

        [Fact]
        public void InputIsValidOnceValidatedAndWithNoInputError()
        {
            var state = new CurveFitState();
            Assert.False(state.IsInputValid);

            state.IsInputValidated = true;
            Assert.True(state.IsInputValid);

            state.AddError(CurveFitError.FitErrorMaxIterations);
            // Running out of iterations is a fitting error, not an input error, so the input stays
            // valid.
            Assert.True(state.IsInputValid);

            foreach (var inputError in new[] { CurveFitError.InputXValuesNotUnique, CurveFitError.InputArraysNotMatching, CurveFitError.InputHasTooFewStandards,
                CurveFitError.InputContainsNANs, CurveFitError.InputContainsInfinity, CurveFitError.LogarithmicTransformationAndXValueNonPositive,
                CurveFitError.ReciprocalTransformationAndXValueZero, CurveFitError.LogarithmicTransformationAndYValueNonPositive,
                CurveFitError.ReciprocalTransformationAndYValueZero, CurveFitError.CustomLogisticLimitsImpossible })
            {
                // Cleared before each case, so each input error must make the input invalid on its
                // own.
                state.ClearErrors();
                state.AddError(inputError);
                Assert.False(state.IsInputValid);
            }
        }
    }
}
