using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// An interface for encapsulating the curve fitting functionality.
    /// </summary>
    public interface ICurveFit
    {
        /// <summary>
        /// Array contains the coefficient values for the fitted curve after a
        /// successful fit.
        /// 
        /// See the GenericEquationCoefficients property if you want to extract
        /// a human readable version of what the coefficients represent.
        /// </summary>
        Double[] Coefficients { get; }    

        /// <summary>
        /// The actual X value(s) input
        /// </summary>
        Double[] XValues { get; }

        /// <summary>
        /// The actual Y value(s) input
        /// </summary>
        Double[] YValues { get; }

        /// <summary>
        /// The maximum X value. This is useful for providing a range for
        /// graphing the curve fit.
        /// </summary>
        Double MaxX { get; }

        /// <summary>
        /// The minimum X value. This is useful for providing a range for
        /// graphing the curve fit.
        /// </summary>
        Double MinX { get; }

        /// <summary>
        /// The R2 value calculated from the curve fit.
        /// </summary>
        Double RSquared { get; }

        /// <summary>
        /// The RMSE from the curve fit.
        /// </summary>
        Double RMSE { get; }

        /// <summary>
        /// Indicates whether a fitting function returned success.
        /// </summary>
        Boolean IsFitOK { get; }

        /// <summary>
        /// Indicates whether the rational curve has to find multiple possible
        /// roots/solutions for a set of standards.
        /// </summary>
        Boolean HasMultipleRoots { get; }

        /// <summary>
        /// The equation string with the fitted coefficients 
        /// </summary>
        String EquationString { get; set; }

        /// <summary>
        /// The equation string that does not include the coefficients
        /// </summary>
        String GenericEquationString { get; set; }

        /// <summary>
        /// Coefficients and their human readable labels. Useful for
        /// populating comboboxes, etc.
        /// </summary>
        Dictionary<String, String> GenericEquationCoefficients { get; set; }

        /// <summary>
        /// The number of coefficients for this curve fit.
        /// </summary>
        Int32 NumberOfCoefficients { get; }

        /// <summary>
        /// The number of distinct unblanked values that are needed
        /// for the curve fit to run.
        /// </summary>
        Int32 NumberOfNeededDatapoints { get; }

        /// <summary>
        /// The state of the active fitting process, such as Required, OK, Fail.
        /// </summary>
        CurveFitState State { get; }

        /// <summary>
        /// Calculate the X value (concentration) given a Y value (Absorbance).
        /// </summary>
        Double GetXGivenY(Double y, Boolean allowNegativeX = false);

        /// <summary>
        /// Calculate the Y value (Absorbance) given a X value (Concentration).
        /// </summary>
        Double GetYGivenX(Double x, Boolean validateX = true);

        /// <summary>
        /// Perform the curve fit
        /// </summary>
        Boolean FitIt();
    }

    /// <summary>
    /// A list of curve fitting error codes.
    /// </summary>
    public enum CurveFitError
    {
        /// <summary>
        /// Codes carry explicit numbers, so adding a member never shifts the others; append new
        /// codes with the next free number instead of inserting or reusing one.
        /// </summary>
        InputXValuesNotUnique = 0,
        InputArraysNotMatching = 1,
        /// <summary>
        /// Compare with NumberOfNeededDatapoints, which counts distinct unblanked values, so
        /// repeated X values do not help reach it.
        /// </summary>
        InputHasTooFewStandards = 2,
        InputContainsNANs = 3,
        InputContainsInfinity = 4,
        FitErrorUnknown = 5,
        FitErrorMaxIterations = 6,     
        FitErrorGradientVerificationFailed = 7,
        /// <summary>
        /// A logarithm is defined only for positive values, so zero and negatives are rejected here
        /// and for Y below; a reciprocal fails only at zero.
        /// </summary>
        LogarithmicTransformationAndXValueNonPositive = 8,
        ReciprocalTransformationAndXValueZero = 9,
        LogarithmicTransformationAndYValueNonPositive = 10,
        /// <summary>
        /// Applies to Y values met when extrapolating beyond the standards, not to the input Y
        /// values.
        /// </summary>
        LogarithmicTransformationAndExtrapolationYValueNonPositive = 11,
        ReciprocalTransformationAndYValueZero = 12,
        CustomLogisticLimitsImpossible = 13,
        /// <summary>
        /// Pairs with HasMultipleRoots: a rational curve can give more than one X for the same Y.
        /// </summary>
        MultipleRoots = 14,
        LowR2 = 15,
    }
}
