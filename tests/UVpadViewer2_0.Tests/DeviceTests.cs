/*
 * Drives UVPadControll against Device instances created in using blocks; the argument matches the
 * stored count the tests read back, since 3 gives NumberOfMeas 3. Each test identifies the port,
 * reads the header with GetPadInfos and, for downloads, computes the wavelengths, starts the
 * transfer and fetches records by index. The last test runs with no Device alive.
 */
namespace UVpadViewer2_0.Tests
{
    using System.Linq;
    using Xunit;

    /// <summary>
    /// The program's serial layer (UVPadControll) against the device stand-in.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public void ConnectReadsTheDeviceHeader()
        {
            using (new Device(2))
            {
                UVPadControll pad = new UVPadControll();
                // GetPadInfos and the downloads are only called after TestComPort returned true.
                Assert.True(pad.TestComPort(Device.Port));
                PadInfos pi = pad.GetPadInfos();
                Assert.Equal("UVpad", pi.geraeteName);
                Assert.Equal("1234", pi.uvpad_Serienummer);
                Assert.Equal("2.0.0", pi.geraeteVersion);
                Assert.True(pi.aktConnect);
                Assert.True(pi.b_Anlage);
                Assert.Equal(6400, pad.bytesProMessung);
                Assert.Equal(4, pi.anzahlVorhandeneWirkfunktionen);
                Assert.True(pi.KalibTillDate > pi.KalibDate);

                // A decimal point in the wavelength offset is read as one under a German culture.
                Program.SetCurrentCulture("de");
                pi.uv_offset = "200.5";
                pi.berechneWellenlaenge();
                // The culture is set back to en straight after the calculation, so only
                // berechneWellenlaenge runs under de. The first two wavelengths differ by 0.625:
                // 200.5 + 0.625 = 201.125.
                Program.SetCurrentCulture("en");
                Assert.Equal(new[] { 200.5, 201.125 }, pi.wellenlaenge.Take(2));
            }
        }

        [Fact]
        public void DownloadDecodesEveryStoredMeasurement()
        {
            using (new Device(3))
            {
                UVPadControll pad = new UVPadControll();
                Assert.True(pad.TestComPort(Device.Port));
                PadInfos pi = pad.GetPadInfos();
                // The wavelengths are computed before any download, because each record's first X
                // value is compared with pi.wellenlaenge[0] below.
                pi.berechneWellenlaenge();
                // StartGetMesurment is called before NumberOfMeas is read or any record is
                // fetched.
                Assert.True(pad.StartGetMesurment());
                Assert.Equal(3, pad.NumberOfMeas);
                for (int i = 0; i < 3; i++)
                {
                    MeasumentData md = pad.GetMeasurment(i, pi);
                    Assert.Equal(MeasumentData.MeasStade.OK, md.mS_MeasurmentOK);
                    Assert.Equal("[mW/cm²]", md.s_MeasUnitIrradiance);
                    Assert.Equal(512, md.s_MeasSeries.Points.Count);
                    Assert.Equal(pi.wellenlaenge[0], md.s_MeasSeries.Points[0].XValue);
                    // The total is the sum of the four bands, and the stored total dose matches
                    // the time course (ratio 1).
                    Assert.Equal(md.d_values_MaxBes_MaxDosis.Take(4).Sum(), md.d_values_MaxBes_Total, 6);
                    Assert.Equal(1.0, md.d_facAbwDose, 2);
                    Assert.True(md.d_values_MaxBes_MaxDosis[1] > 0);
                }
                // Index 50 lies past the three stored records and gives null, not an exception.
                Assert.Null(pad.GetMeasurment(50, pi));

                // A record whose divisor byte is 0 is marked notOK and keeps finite time curves.
                Priv.Get<byte[][]>(pad, "measValueBuffer")[0][6345] = 0;
                // Index 6345 lies inside the 6400-byte record; the buffered byte is changed and
                // the same record is decoded again without a new transfer.
                MeasumentData zero = pad.GetMeasurment(0, pi);
                Assert.Equal(MeasumentData.MeasStade.notOK, zero.mS_MeasurmentOK);
                Assert.All(zero.d_timeChart_array_Total, v => Assert.False(double.IsNaN(v) || double.IsInfinity(v)));
            }
        }

        [Fact]
        public void NoDeviceFailsTheIdentification()
        {
            // No Device is alive here, since the other tests dispose theirs at the end of their
            // using blocks, so identification returns false.
            Assert.False(new UVPadControll().TestComPort(Device.Port));
        }
    }
}
