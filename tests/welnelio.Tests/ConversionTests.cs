using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using galtarex;
using garnobex;
using synetec;
using Xunit;

namespace welnelio.Tests
{
	public class ConversionTests
	{
		/// <summary>
		/// Two tools, a pause and three kinds of arc: G3 by centre offsets, G2 by radius, and a G2
		/// whose end equals its start. The M0 splits the tool 2 cut, so the program yields four
		/// shapes.
		/// </summary>
		const string Program =
			"(part) T1 S12000 F10\n" +
			"G0 X1 Y1 Z0.5\n" +
			"G1 Z-0.1 F5\n" +
			"G1 X3 Y1 F10\n" +
			"G3 X4 Y2 I0 J1\n" +
			"G2 X5 Y1 R1\n" +
			"G2 X5 Y1 R0.5 ; full circle round X5 Y1\n" +
			"G0 Z0.5\n" +
			"T2\n" +
			"G0 X1 Y3\n" +
			"G1 Z-0.1\n" +
			"G1 X2 Y3\n" +
			"M0\n" +
			"G1 X3\n";

		static string Write(string text)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// With ApplyFlag off, arcs keep the programmed feed, so these tests don't depend on the
		/// centripetal settings another test stores.
		/// </summary>
		static CCentAccel NoCentAccel()
		{
			CCentAccel centAccel = new CCentAccel();
			centAccel.ApplyFlag = false;
			return centAccel;
		}

		static CDSA Convert(string text, Rs232_AMC amc, CCentAccel centAccel)
		{
			CDSA dsa = new CDSA();
			dsa.ConvertToDSA(Write(text), amc, centAccel, null, null);
			return dsa;
		}

		static CDSAShape Shape(CDSA dsa, int n)
		{
			return dsa.arShapes[n] as CDSAShape;
		}

		[Fact]
		public void ConvertsAProgramToShapesInTableCounts()
		{
			Rs232_AMC amc = new Rs232_AMC();
			using (new Device(7, "table"))
				amc.ReadMachineParam(7);
			CDSA dsa = new CDSA();
			using (ProgressBar bar = new ProgressBar())
			using (StatusBar status = new StatusBar())
				dsa.ConvertToDSA(Write(Program), amc, NoCentAccel(), bar, status);
			CDSAFile file = new CDSAFile();
			// WriteFile puts the converted program as hex text into a temp file, which is read
			// back below through GetTempFilename.
			file.WriteFile(dsa, null, null);

			// Rapids and the tool change start shapes; M0 is a pause shape of its own.
			Assert.Equal(4, dsa.nNumShapes);
			// 3 is the flag for tools 1 and 2 together; the T1-only program at the end gives 1.
			Assert.Equal(3, dsa.nsToolFlag);
			CDSAShape cut = Shape(dsa, 0);
			// Start points are machine counts: each coordinate times its axis calibration,
			// truncated to int, so Z 0.5 gives (int)(dZCalib * 0.5).
			Assert.Equal(new int[] { (int)(amc.dXCalib * 1), (int)(amc.dYCalib * 1), (int)(amc.dZCalib * 0.5) }, new int[] { cut.nXStart, cut.nYStart, cut.nZStart });
			Assert.Equal(1, cut.nsToolNum);
			// The shape takes the F5 of its first cutting move, scaled by 1000 / dFeedRate.
			Assert.Equal((short)(5 * 1000 / amc.dFeedRate), cut.nsFeedRate);
			// Vertices hold steps relative to the previous point, so adding them to the start
			// gives the shape's end; three counts of slack absorb rounding over many segments.
			int x = cut.nXStart, y = cut.nYStart;
			foreach (CDSAVertex v in cut.arVertices)
			{
				x += v.nX;
				y += v.nY;
			}
			Assert.InRange(x - amc.dXCalib * 5, -3, 3);
			Assert.InRange(y - amc.dYCalib * 1, -3, 3);
			Assert.Equal(2, Shape(dsa, 1).nsToolNum);
			// Shape 2 is the M0 pause: shape flag 4 and no vertices.
			Assert.Equal(new int[] { 4, 0 }, new int[] { Shape(dsa, 2).nsShapeFlag, Shape(dsa, 2).nVtxCnt });

			// The full circle goes round its own centre, one radius out, closes, and ends at the
			// centre, the programmed end.
			ArrayList circle = new ArrayList();
			// Only the full circle's segments carry radius 0.5, so filtering on it picks them out
			// of all plotted lines.
			foreach (CPlotLineTo3D line in dsa.m_CNC.arLines)
				if (line.m_lfRadius == 0.5)
					circle.Add(Math.Sqrt((line.m_lfX - 5) * (line.m_lfX - 5) + (line.m_lfY - 1) * (line.m_lfY - 1)));
			Assert.True(circle.Count > 20);
			for (int i = 0; i < circle.Count; i++)
				Assert.Equal(i < circle.Count - 1 ? 0.5 : 0.0, (double)circle[i], 6);

			int nVertices = 0;
			foreach (CDSAShape shape in dsa.arShapes)
				nVertices += shape.nVtxCnt;
			string text = File.ReadAllText(file.GetTempFilename());
			Assert.StartsWith(dsa.dsaFileHdr.Value + cut.dsaShapeHdr.Value + cut.dsaShapeHdr.Value2, text);
			// Hex text takes two characters per byte: the 48-byte file header gives 96, each
			// 30-byte shape header 60, and each 8-byte vertex 16.
			Assert.Equal(96 + 4 * 60 + nVertices * 16, text.Length);

			// A second program converted by the same CDSA, as AMC Send and its view do, gets its
			// own extents and tool flag.
			string second = "T1\nG0 X1 Y1\nG1 Z-0.1 F5\nG1 X2 Y1.5\n";
			// The caller clears the shapes before reuse; the asserts show that extents and tool
			// flag are not carried over from the first program.
			dsa.arShapes.Clear();
			dsa.ConvertToDSA(Write(second), amc, NoCentAccel(), null, null);
			CDSA fresh = Convert(second, amc, NoCentAccel());
			Assert.Equal(new int[] { fresh.nXMTR, fresh.nYMTR, fresh.nsToolFlag }, new int[] { dsa.nXMTR, dsa.nYMTR, dsa.nsToolFlag });
			Assert.Equal(1, dsa.nsToolFlag);
		}

		[Fact]
		public void ViewConversionFillsEveryTabAndPicksShapes()
		{
			string path = Write(Program);
			CDSA dsa = new CDSA();
			using (Form owner = Ui.Owner())
			{
				// The form converts the file into dsa itself, so its tabs can be checked against
				// dsa's lists.
				frmViewDSA form = new frmViewDSA(path, new Rs232_AMC(), dsa);
				form.Show(owner);
				Assert.Contains("G2 X5 Y1 R0.5", Ui.Get<RichTextBox>(form, "rtxtNCCode").Text);
				Assert.Equal(dsa.m_CNC.arLines.Count, Ui.Get<ListView>(form, "lstNCView").Items.Count);
				Assert.Equal(dsa.m_CNC.arMoves.Count, Ui.Get<ListView>(form, "lstPathPlan").Items.Count);
				Assert.Equal(9, Ui.Get<ListView>(form, "lstFileHdr").Items.Count);
				ListView header = Ui.Get<ListView>(form, "lstShapeHdr");
				ListView vertices = Ui.Get<ListView>(form, "lstShapeVertex");
				Assert.Equal(Shape(dsa, 0).nVtxCnt, vertices.Items.Count);
				NumericUpDown picker = Ui.Get<NumericUpDown>(form, "numUDShapes");
				Assert.Equal(3, picker.Maximum);
				// Shape 3 is the single line after the pause, so its vertex list has one row.
				picker.Value = 3;
				Assert.Equal(1, vertices.Items.Count);
				Assert.InRange(double.Parse(vertices.Items[0].Text), 2.99, 3.01);
				Assert.Equal("1", header.Items[2].SubItems[1].Text);
				Ui.Call(form, "btnMPReturn_Click");
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void ViewOfAProgramWithNoMovesOpensWithNoShape()
		{
			Exception thrown = null;
			// Exceptions thrown in the form's handlers during Show go to
			// Application.ThreadException rather than to the test, so this handler records them
			// and is removed before asserting.
			System.Threading.ThreadExceptionEventHandler caught = (sender, e) => thrown = e.Exception;
			Application.ThreadException += caught;
			using (Form owner = Ui.Owner())
			using (frmViewDSA form = new frmViewDSA(Write("G90\n"), new Rs232_AMC(), new CDSA()))
			{
				form.Show(owner);
				Application.ThreadException -= caught;
				Assert.Null(thrown);
				Assert.Equal(0, Ui.Get<NumericUpDown>(form, "numUDShapes").Maximum);
			}
		}

		[Fact]
		public void CentripetalSettingsSlowSmallArcs()
		{
			using (Form owner = Ui.Owner())
			{
				frmCentAccel form = new frmCentAccel();
				form.Show(owner);
				Ui.Get<TextBox>(form, "txtMaxRadius").Text = "2";
				// "x" is not a number, so Apply shows a box and stores nothing, which the zero
				// MaxRadius of a fresh CCentAccel then confirms.
				Ui.Get<TextBox>(form, "txtMaxFeedRate").Text = "x";
				// AnswerBoxes records each message box as caption, a bar, then text, and answers
				// it.
				var boxes = Ui.AnswerBoxes();
				Ui.Call(form, "btnCentAccelApply_Click");
				Assert.StartsWith("Centripetal Acceleration|", boxes[0]);
				Assert.Contains("|Please enter numbers only.", boxes[0]);
				Assert.Equal(0.0, new CCentAccel().MaxRadius);
				Ui.Get<TextBox>(form, "txtMaxFeedRate").Text = "4";
				Ui.Get<TextBox>(form, "txtMinRadius").Text = "0.1";
				Ui.Get<CheckBox>(form, "chkApplyFlag").Checked = true;
				Ui.Call(form, "btnCentAccelApply_Click");
				Assert.True(form.IsDisposed);
			}
			CCentAccel centAccel = new CCentAccel();
			// The new CCentAccel picks up what Apply stored: max radius 2, max feed 4, min radius
			// 0.1, applied.
			CDSA dsa = Convert("G0 X1 Y0\nG1 Z-0.1 F10\nG2 X1 Y1 R0.5\nG2 X1 Y11 R5\n", new Rs232_AMC(), centAccel);
			// The settings are reset and stored again before the asserts, so a failing assert
			// still leaves later conversions with the limits off.
			centAccel.ApplyFlag = false;
			centAccel.MaxRadius = 0;
			centAccel.WriteCentAccelToRegistry();
			ArrayList lines = dsa.m_CNC.arLines;
			Assert.Equal(4 * 0.5 / 2, (lines[3] as CPlotLineTo3D).m_lfSpeed, 6);
			// The R5 arc is wider than max radius 2, so it keeps F10.
			Assert.Equal(10, (lines[lines.Count - 1] as CPlotLineTo3D).m_lfSpeed);
		}

		[Fact]
		public void AnInvalidValueNamesItsLine()
		{
			Exception e = Assert.Throws<Exception>(() => Convert("G0 X0 Y0\nG1 X1.2.3 Y1\n", new Rs232_AMC(), NoCentAccel()));
			// The message counts lines from 1 and separates its parts with \r\n.
			Assert.Equal("Error Found at Line Number 2.\r\nInvalid X Value\r\n\r\nPlease correct error before sending to machine!!!", e.Message);
			e = Assert.Throws<Exception>(() => Convert("T20\n", new Rs232_AMC(), NoCentAccel()));
			Assert.StartsWith("Error Found at Line Number 1.\r\nInvalid Tool Value", e.Message);
		}

		[Fact]
		public void ArcDirectionIncrementalAndUnits()
		{
			Rs232_AMC amc = new Rs232_AMC();
			// Both arcs run from (0,0) to (2,0) with radius 1; clockwise passes above the chord (Y
			// > 0), counter-clockwise below it.
			CNC cw = Convert("G0 X0 Y0\nG1 Z-0.1 F10\nG2 X2 Y0 R1\n", amc, NoCentAccel()).m_CNC;
			CNC ccw = Convert("G0 X0 Y0\nG1 Z-0.1 F10\nG3 X2 Y0 R1\n", amc, NoCentAccel()).m_CNC;
			Assert.True((cw.arLines[4] as CPlotLineTo3D).m_lfY > 0.1);
			Assert.True((ccw.arLines[4] as CPlotLineTo3D).m_lfY < -0.1);

			// G91 makes X1 Y1 relative, giving (1,1,0); the bare X1 keeps G91 and G1, giving
			// (2,1,0); G90 makes X0 Z1 absolute, giving (0,1,1).
			ArrayList lines = Convert("G91 G1 X1 Y1 F10\nX1\nG90 X0 Z1\n", amc, NoCentAccel()).m_CNC.arLines;
			double[] ends = new double[9];
			for (int i = 0; i < 3; i++)
			{
				CPlotLineTo3D line = lines[i] as CPlotLineTo3D;
				ends[3 * i] = line.m_lfX; ends[3 * i + 1] = line.m_lfY; ends[3 * i + 2] = line.m_lfZ;
			}
			Assert.Equal(new double[] { 1, 1, 0, 2, 1, 0, 0, 1, 1 }, ends);

			// Counts come from the table's calibration in its units: inches (25.4) or millimetres.
			Assert.Equal(1273, (Shape(Convert("G1 X1 F10\n", amc, NoCentAccel()), 0).arVertices[0] as CDSAVertex).nX);
			// A single line from the origin has one vertex that carries the whole move; with
			// nUnits 0 the same X1 gives 50 counts.
			amc.nUnits = 0;
			Assert.Equal(50, (Shape(Convert("G1 X1 F10\n", amc, NoCentAccel()), 0).arVertices[0] as CDSAVertex).nX);
		}

		[Fact]
		public void BlocksOf80VerticesAndHeaderBytes()
		{
			// I3 J0 with the end on the start draws a whole circle of radius 3, long enough to
			// need a second block; the M800 line becomes a shape of its own.
			CDSA dsa = Convert("G0 X0 Y0\nG1 Z-0.1 F10\nG2 X0 Y0 I3 J0\nM800 I17 J640 K1\n", new Rs232_AMC(), NoCentAccel());
			CDSAShape circle = Shape(dsa, 0);
			int n = circle.nVtxCnt;
			// Blocks hold 80 vertices, so 81 to 160 vertices means exactly two blocks.
			Assert.InRange(n, 81, 160);
			// 80 vertices × 8 bytes = 640.
			Assert.Equal(640, dsa.GetBlock(0, 0).Length);
			Assert.Equal((n - 80) * 8, dsa.GetBlock(0, 1).Length);
			// Block 1 starts with vertex 80, whose hex Value3DNC is 16 characters long.
			Assert.Equal((circle.arVertices[80] as CDSAVertex).Value3DNC, Hex(dsa.GetBlock(0, 1)).Substring(0, 16));
			Assert.True(dsa.IsMoreBlock(0, 1));
			Assert.False(dsa.IsMoreBlock(0, 2));

			Assert.Equal(dsa.dsaFileHdr.Value, Hex(dsa.GetFileHeader()));
			Assert.Equal(48, dsa.GetFileHeader().Length);
			// M800: M code in the shape flag (5000 + 800), device in the feed, register in Z start,
			// value doubled plus one in the split.
			byte[] device = dsa.GetShapeHeader(1);
			// 5000 + 800 = 5800 = 0x16A8, device 17 = 0x11, register 640 = 0x280, and K1 gives 2 ×
			// 1 + 1 = 3, after three zero words.
			Assert.Equal("00000000" + "00000000" + "00000000" + "16A8" + "0000" + "0011" + "00000280" + "00000003", Hex(device).Substring(0, 52));
			Assert.Equal(30, device.Length);
		}

		static string Hex(byte[] bytes)
		{
			// BitConverter.ToString joins bytes with dashes, so "0A-FF" becomes "0AFF".
			return BitConverter.ToString(bytes).Replace("-", "");
		}
	}
}
