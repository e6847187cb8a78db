/*
 * Runs three separate demonstrations from Main. The first builds a three-step protocol and prints
 * the library's result tree, indented by depth. The second builds three result rows and prints
 * them as a data table and then as sample variables. The third prints the wavelength pairs made
 * from three excitation wavelengths. Each demonstration creates its own objects, so they share no
 * state and their order only sets the order of the output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using Brimerel.MIP.Reader.ResultDataStructures;

namespace ResultDataStructuresExample
{
    /// <summary>
    /// Does a caller's part: builds a protocol, result rows and wavelength information, and prints what the
    /// library makes of them.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            PrintResultTree();
            PrintResultRows();
            PrintWavelengthPairs();
        }

        private static void PrintResultTree()
        {
            var measurement = new Step { Id = Guid.NewGuid(), OrderNumber = 1 };
            // The parents form one chain: average under blanking, and blanking under measurement,
            // which is the only root.
            var blanking = new Step { Id = Guid.NewGuid(), OrderNumber = 2, Parent = measurement };
            var average = new Step { Id = Guid.NewGuid(), OrderNumber = 3, Parent = blanking };
            // Step does not override Equals, so these keys match by reference, and the lookup in
            // the callback throws for any step other than these three instances.
            var names = new Dictionary<Step, string>
            {
                { measurement, "Absorbance measurement" },
                { blanking, "Blank subtraction" },
                { average, "Average (result step)" }
            };
            var protocol = new Protocol();
            // Blanking is added before its parent measurement, and the average goes in
            // ResultSteps, so the printed tree shows where the builder places each one.
            protocol.ProtocolSteps.Add(blanking);
            protocol.ProtocolSteps.Add(measurement);
            protocol.ResultSteps.Add(average);

            Console.WriteLine("Result tree:");
            ResultTreeBuilder.BuildTree(protocol).TraverseTree(node =>
            {
                // Depth counts the parent links up to the root, so a root node has depth 0.
                int depth = 0;
                for (var parent = node.Parent; parent != null; parent = parent.Parent)
                {
                    depth++;
                }

                // The indent is 2 * depth + 2 spaces, so a node at depth 2 with order number 3
                // prints six spaces and then "3. Average (result step)".
                Console.WriteLine("{0}{1}. {2}", new string(' ', 2 * depth + 2), node.Step.OrderNumber, names[node.Step]);
            });
        }

        private static void PrintResultRows()
        {
            var plate = new Plate { Id = Guid.NewGuid(), Name = "Plate 1", PlateTemplate = new PlateTemplate { WellCountY = 8 } };
            var group = new SampleGroup { Id = Guid.NewGuid(), Name = "Group A" };
            var s1 = new Sample { Id = Guid.NewGuid(), Name = "S1", SampleType = SampleType.Sample };
            var s2 = new Sample { Id = Guid.NewGuid(), Name = "S2", SampleType = SampleType.Sample };
            var item = new ResultItem();
            // The rows are added out of sample and well order; S1 fills wells (0,0) and (0,1) and
            // S2 fills well (1,0).
            item.ResultData.Add(MakeRow(plate, group, s2, "1", 1, 0, 0.75));
            item.ResultData.Add(MakeRow(plate, group, s1, "2", 0, 1, 0.52));
            item.ResultData.Add(MakeRow(plate, group, s1, "1", 0, 0, 0.48));

            Console.WriteLine("Result data table:");
            DataTable table = item.ResultDataToDataTable();
            Console.WriteLine("  " + string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
            {
                // string.Join writes null cells as empty text.
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
            }

            Console.WriteLine("Sample variables:");
            foreach (SampleVariable variable in item.ResultData.GenerateSampleVariables())
            {
                Console.WriteLine("  {0} = {1}", variable.Symbol, variable.Value);
            }
        }

        /// <summary>
        /// ParentValue and the blanked value both carry the same number, and the dilution factor
        /// and excitation wavelength are fixed at 1 and 450.
        /// </summary>
        private static ResultRow MakeRow(Plate plate, SampleGroup group, Sample sample, string replicate, int x, int y, double value)
        {
            return new ResultRow
            {
                Plate = plate,
                SampleGroups = new List<SampleGroup> { group },
                Sample = sample,
                ReplicateString = replicate,
                Well = new Well { WellLocationX = x, WellLocationY = y },
                DilutionFactor = 1,
                ExcitationWavelength = 450,
                ParentValue = value,
                Value = new ÜberValue { Value = value, ResultValueType = ResultValueTypes.Blanked }
            };
        }

        private static void PrintWavelengthPairs()
        {
            // The three excitation wavelengths are passed unsorted.
            var wavelengths = new WavelengthInfo(new List<int> { 620, 450, 540 }, WavelengthType.Excitation);
            Console.WriteLine("Wavelength pairs of {0}:", wavelengths.WavelengthFormat);
            foreach (WavelengthPair pair in wavelengths.ToWavelengthPairList())
            {
                Console.WriteLine("  Ex {0} / Em {1}", pair.Ex, pair.Em);
            }
        }
    }
}
