namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// The fields of a result row that its GetValue reads.
    /// </summary>
    public enum ResultField
    {
        ResultValue,
        ResultAverage,
        ResultSD,
        ResultCV,
        NormalizationReferenceValue,
        ResultTransmittance,
        ResultAbsorbance,
        ParentValue,
        AVG,
        SD,
        CV,
        BlankValue,
        EDLevel,
        Absorbance,
        BlankedAbs,
        CorrectedAbs,
        CalculatedConcentration,
        MeasurementTime,
        FittedSignal,
        FittedConcentration
    }
}
