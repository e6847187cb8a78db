/*
 * Records how far one curve fit has got and what went wrong: flags for input validation, fit
 * computation, fit success and multiple roots, plus a list of errors with no duplicates. The
 * constructor starts every flag false with an empty list, so a new state reads as neither
 * validated nor valid. IsInputValid is worked out on each read rather than stored: it needs
 * IsInputValidated set and none of the input-related errors present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class CurveFitState
    {
        public CurveFitState()
        {
            this.IsFitComputed = false;
            this.IsInputValidated = false;
            this.IsFitOK = false;
            this.HasMultipleRoots = false;
            this.Errors = new List<CurveFitError>();
        }

        public bool IsFitComputed { get; set; }
        public bool IsInputValidated { get; set; }
        /// <summary>
        /// This is false before validation has run, even with no errors recorded. Only the ten
        /// input-related error kinds tested below make validated input invalid, so fit-stage errors
        /// can be present while this stays true.
        /// </summary>
        public bool IsInputValid
        {
            get
            {
                if (!this.IsInputValidated)
                {
                    return false;
                }

                if (this.HasErrors && (this.Errors.Contains(CurveFitError.InputArraysNotMatching) ||
                    this.Errors.Contains(CurveFitError.InputContainsInfinity) ||
                    this.Errors.Contains(CurveFitError.InputContainsNANs) ||
                    this.Errors.Contains(CurveFitError.InputHasTooFewStandards) ||
                    this.Errors.Contains(CurveFitError.InputXValuesNotUnique) ||
                    this.Errors.Contains(CurveFitError.LogarithmicTransformationAndXValueNonPositive) ||
                    this.Errors.Contains(CurveFitError.LogarithmicTransformationAndYValueNonPositive) ||
                    this.Errors.Contains(CurveFitError.ReciprocalTransformationAndXValueZero) ||
                    this.Errors.Contains(CurveFitError.ReciprocalTransformationAndYValueZero) ||
                    this.Errors.Contains(CurveFitError.CustomLogisticLimitsImpossible)))
                {
                    return false;
                }

                return true;
            }
        }
        public bool IsFitOK { get; set; }
        public bool HasMultipleRoots { get; set; }
        public List<CurveFitError> Errors { get; private set; }
        public bool HasErrors
        {
            get
            {
                return this.Errors.Count > 0;
            }
        }

        /// <summary>
        /// Adding an error that is already listed changes nothing, so HasErrors and Contains checks
        /// see each kind at most once.
        /// </summary>
        public void AddError(CurveFitError error)
        {
            if (!Errors.Contains(error))
            {
                Errors.Add(error);
            }
        }

        public void ClearErrors()
        {
            this.Errors.Clear();
        }
    }
}
