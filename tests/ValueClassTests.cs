/*
 * Checks the value classes behind the dialogs' lists. Each constructor throws a plain Exception
 * for a number that its enum does not define, ToString gives the text a list shows, and Equals and
 * GetHashCode compare the wrapped value. Because of that, two aliases of one enum member compare
 * as equal.
 */
using System;
using System.Linq;
using ObsaTo.Types;
using Xunit;

namespace VelteNia.Tests
{
    /// <summary>
    /// The rules that the dialogs' lists rest on: which values each class accepts, how it shows
    /// them and when two of them are equal.
    /// </summary>
    public class ValueClassTests
    {
        [Fact]
        public void TimeUnits_AcceptsTheFourUnitsAndComparesByUnit()
        {
            // cvUnit1_6us is an alias of cvUnit1600ns, so it has to show as "1.6 us".
            Assert.Equal(new[] { "25 ns", "1.6 us", "410 us", "104 ms" },
                         new[] { CVTimeUnits.cvUnit25ns, CVTimeUnits.cvUnit1_6us, CVTimeUnits.cvUnit410us, CVTimeUnits.cvUnit104ms }
                             .Select(u => new TimeUnits(u).ToString()));
            // 4 is the first number past cvUnit104ms, which is 3. xUnit's Assert.Throws<Exception>
            // passes only for an exception of exactly that type, not for a subclass.
            Assert.Throws<Exception>(() => new TimeUnits((CVTimeUnits)4));
            Assert.Equal(new TimeUnits(CVTimeUnits.cvUnit1600ns), new TimeUnits(CVTimeUnits.cvUnit1_6us));
            Assert.Equal(new TimeUnits(CVTimeUnits.cvUnit410us).GetHashCode(), new TimeUnits(CVTimeUnits.cvUnit410us).GetHashCode());
            Assert.False(new TimeUnits(CVTimeUnits.cvUnit25ns).Equals(new TimeUnits(CVTimeUnits.cvUnit104ms)));
            Assert.False(new TimeUnits(CVTimeUnits.cvUnit25ns).Equals(null));
            // A bare enum value is not a TimeUnits, so Equals gives false rather than comparing it
            // with the wrapped unit.
            Assert.False(new TimeUnits(CVTimeUnits.cvUnit25ns).Equals(CVTimeUnits.cvUnit25ns));
        }

        [Fact]
        public void PulserSelect_AcceptsPulsersAAndB()
        {
            Assert.Equal("Pulser_A", new PulserSelect(CVPulserSelect.cvPulserA).ToString());
            // pulSelectB is an alias of cvPulserB, so the label must follow the value and not the
            // member's name.
            Assert.Equal("Pulser_B", new PulserSelect(CVPulserSelect.pulSelectB).ToString());
            Assert.Throws<Exception>(() => new PulserSelect((CVPulserSelect)2));
        }

        [Fact]
        public void InputAndOutputSelect_LabelsAndOutputBits()
        {
            Assert.Equal("ld_1", new InputSelect(CVInputSelect.cvInput1).ToString());
            Assert.Throws<Exception>(() => new InputSelect((CVInputSelect)2));

            // The connector names are aliases of outputs 0 to 4, so the labels and bits follow the
            // index.
            var outputs = new[] { CVOutputSelect.cvV1718_NIM_O1, CVOutputSelect.cvV1718_NIM_O2, CVOutputSelect.cvV1718_NIM_O3,
                                  CVOutputSelect.cvV1718_NIM_O4, CVOutputSelect.cvV1718_ECL_O5 };
            Assert.Equal(new[] { "Out_0", "Out_1", "Out_2", "Out_3", "Out_4" }, outputs.Select(o => new OutputSelect(o).ToString()));
            // Output n maps to bit 1 << n; for example, output 4 gives 0x10.
            Assert.Equal(new[] { CVOutputRegisterBits.cvOut0_Mask, CVOutputRegisterBits.cvOut1_Mask, CVOutputRegisterBits.cvOut2_Mask,
                                 CVOutputRegisterBits.cvOut3_Mask, CVOutputRegisterBits.cvOut4_Mask },
                         outputs.Select(o => new OutputSelect(o).m_output_register_bit).ToArray());
            Assert.Throws<Exception>(() => new OutputSelect((CVOutputSelect)5));
        }

        [Fact]
        public void IOSource_AcceptsSixSourcesAndComparesBySourceAlone()
        {
            Assert.Equal(new[] { "Coincidence", "Input_0", "Input_1", "Software", "VME Signals", "Misc.Signals" },
                         new[] { CVIOSources.cvCoincMode, CVIOSources.cvInputSrc0, CVIOSources.cvInput1, CVIOSources.cvDirectOut,
                                 CVIOSources.cvInSelLocInput, CVIOSources.cvPulserA }.Select(s => new IOSource(s).ToString()));
            // 6 is one past cvMiscSignals, which is 5. The constructor that takes a label must
            // reject it too.
            Assert.Throws<Exception>(() => new IOSource((CVIOSources)6));
            Assert.Throws<Exception>(() => new IOSource((CVIOSources)6, "label"));

            // The label changes only ToString. Equality and the hash ignore it, so this source
            // still matches an unlabelled cvMiscSignals, while the same label on another source
            // does not.
            var labelled = new IOSource(CVIOSources.cvInSelPulserAOut, "EndCounter");
            Assert.Equal("EndCounter", labelled.ToString());
            Assert.Equal(new IOSource(CVIOSources.cvMiscSignals), labelled);
            Assert.Equal(new IOSource(CVIOSources.cvMiscSignals).GetHashCode(), labelled.GetHashCode());
            Assert.NotEqual(new IOSource(CVIOSources.cvSoftware, "EndCounter"), labelled);
            Assert.False(labelled.Equals(null));
        }
    }
}
