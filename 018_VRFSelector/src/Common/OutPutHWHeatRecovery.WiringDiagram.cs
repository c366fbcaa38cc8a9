/*
 * Lays out the wiring diagram for a heat-recovery system in a CAD drawing: it places a global
 * controller group block, the outdoor units, a vertical chain of mode converter blocks with their
 * indoor units, and finally a matching-resistance block plus an optional local central controller.
 * Coordinates are integers, and each step moves down the page by lowering Y. The helpers do not
 * draw wires directly. They add named polylines to the shared WringLineDic, and DrawHeatRecovery
 * connects every entry once all blocks are placed. The cad and WringLineDic fields must therefore
 * be set before any helper runs.
 */
using BaseCAD;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VRFCommon.Units;
using VRFProject.BMS;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;

namespace VRFSelector.Common
{
	public partial class OutPutHWHeatRecovery
	{
		/// <summary>
		/// Entry point that draws one system's heat-recovery wiring at (offsetX + x, offsetY + y).
		/// It returns without drawing anything when the system's wiring object is not an
		/// HWHeatRecoveryWringSys.
		/// </summary>
		public void DrawHeatRecovery(double x, double y, double offsetX, double offsetY, ProjectSystem currentSys, BaseAutoCadHelper _cad)
		{
			try
			{
				// The helpers insert blocks through this field, so it must be set before they are
				// called.
				cad = _cad;
				// A new dictionary for each call means keys added with Add further down, such as
				// "GCLine" and "CCHeatRecLine", cannot collide with keys from an earlier drawing.
				WringLineDic = new Dictionary<string, List<Point>>();
				object block = null;
				HWHeatRecoveryWringSys hWHeatRecoveryWringSys = currentSys.m_WringSys as HWHeatRecoveryWringSys;
				if (hWHeatRecoveryWringSys == null)
				{
					return;
				}
				double startX = offsetX + x;
				double startY = offsetY + y;
				// The casts truncate toward zero, so 10.7 becomes 10 and -10.7 becomes -10.
				Point origin = new Point((int)startX, (int)startY);
				Point p = default(Point);
				// Runs before the outdoor units and converters. It shares this origin but works on
				// its own copy, because Point is a struct.
				DrawGlobalControlGroup(hWHeatRecoveryWringSys, origin);
				DrawWringODU(hWHeatRecoveryWringSys, origin);
				if (hWHeatRecoveryWringSys.m_ModeCvert.Count > 0)
				{
					// The first converter sits 400 to the right of the origin and 50 below it.
					// Later converters stack under it at the same X.
					Point cursor = new Point(origin.X, origin.Y);
					cursor.X += 400;
					cursor.Y -= 50;
					p.X = cursor.X;
					p.Y = cursor.Y - 12;
					// The indexer throws KeyNotFoundException unless an "OduToNextPoint" entry
					// already exists at this point. The point added is just under the first
					// converter's insertion point.
					WringLineDic["OduToNextPoint"].Add(new Point(p.X, p.Y));
					// Holds the key of the line that leaves the previous converter, so the next
					// iteration can extend it down to the current converter.
					string previousLine = string.Empty;
					for (int i = 0; i < hWHeatRecoveryWringSys.m_ModeCvert.Count; i++)
					{
						W_ModeCvert w_ModeCvert = hWHeatRecoveryWringSys.m_ModeCvert[i];
						// The GUID keeps the key unique. The index only makes it readable.
						string lineKey = $"{Guid.NewGuid()}[{i}]Line";
						WringLineDic.Add(lineKey, new List<Point>());
						// Closes the previous converter's line. It drops to (X-12, current Y),
						// then chamfers to (X, Y-12), the attach point of the current converter. p
						// is left at that attach point.
						if (!string.IsNullOrEmpty(previousLine))
						{
							p.X = cursor.X - 12;
							p.Y = cursor.Y;
							WringLineDic[previousLine].Add(new Point(p.X, p.Y));
							p.X += 12;
							p.Y -= 12;
							WringLineDic[previousLine].Add(new Point(p.X, p.Y));
						}
						// Every converter except the last starts a line from its attach point
						// diagonally down-left by 12. The next iteration extends that line. For
						// the last converter the key stays with an empty point list.
						if (i < hWHeatRecoveryWringSys.m_ModeCvert.Count - 1)
						{
							WringLineDic[lineKey].Add(new Point(p.X, p.Y));
							p.X -= 12;
							p.Y -= 12;
							WringLineDic[lineKey].Add(new Point(p.X, p.Y));
						}
						Dictionary<string, string> attributes = new Dictionary<string, string>();
						// Stays (0,0) if the device type matches no case. In that case the tail
						// below is placed relative to (0,0) and the cursor does not move.
						Point converterPoint = new Point(0, 0);
						Point iduEnd = new Point(0, 0);
						// Each case fills block attributes, inserts a block with one, two, four or
						// eight branch slots, draws the indoor units, then moves the cursor down.
						// The branch attributes index m_Branch from 0, so m_Branch needs at least
						// as many entries as the block has slots, or indexing throws.
						switch (w_ModeCvert.m_ModeCvert.m_DevType)
						{
						case DevType.ModeCvert1:
							if (!attributes.ContainsKey("MODEL"))
							{
								attributes.Add("MODEL", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
							}
							if (!attributes.ContainsKey("IND"))
							{
								attributes.Add("IND", string.IsNullOrWhiteSpace(w_ModeCvert.m_D1D2) ? "" : w_ModeCvert.m_D1D2);
							}
							if (!attributes.ContainsKey("1D1D2"))
							{
								attributes.Add("1D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[0].m_D1D2) ? "" : w_ModeCvert.m_Branch[0].m_D1D2);
							}
							if (!attributes.ContainsKey("POWERINFO"))
							{
								attributes.Add("POWERINFO", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
							}
							if (!attributes.ContainsKey("LN"))
							{
								attributes.Add("LN", string.IsNullOrWhiteSpace(w_ModeCvert.m_PowerTerminal) ? "" : w_ModeCvert.m_PowerTerminal);
							}
							if (!attributes.ContainsKey("BREAK"))
							{
								string wringDia = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
								string breaker = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
								// Formats breaker and wire size as, for example, breaker "16" and
								// diameter "2.5" giving "16A,2.5" followed by the wire-size
								// symbol. Because the literal "A," is always present, the
								// whitespace test below never replaces it.
								string breakInfo = $"{breaker}{"A"},{wringDia}{UnitsSymbol.WringDiaSymbol}";
								attributes.Add("BREAK", string.IsNullOrWhiteSpace(breakInfo) ? "" : breakInfo);
							}
							// Inserts the block at the cursor on the Hidden layer, then passes 0
							// to SetEntityColor.
							block = cad.InsertBlock(Layer.Hidden, cursor.X, cursor.Y, "NCHS1C", attributes);
							cad.SetEntityColor(block, 0);
							converterPoint.X = cursor.X;
							converterPoint.Y = cursor.Y;
							// DrawHeatRecIdu reports through iduEnd a point that is compared with
							// the converter's default height below.
							DrawHeatRecIdu(cursor, w_ModeCvert, ref iduEnd);
							// Moves the cursor down by the larger of this block's default height
							// (150) and the indoor-unit extent. For example, with cursor.Y = -50
							// and iduEnd.Y = -320, 320 is not below 200, so cursor.Y becomes -370.
							// With iduEnd.Y = -120 it becomes -200. The comparison uses absolute
							// values, so it picks the lower point only while both values are
							// negative.
							if (!(Math.Abs(iduEnd.Y) < Math.Abs(cursor.Y - 150)))
							{
								cursor.Y = iduEnd.Y - 50;
							}
							else
							{
								cursor.Y -= 150;
							}
							break;
						case DevType.ModeCvert2:
							if (!attributes.ContainsKey("MODEL"))
							{
								attributes.Add("MODEL", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
							}
							// This two-branch block reads the converter's own D1D2 value under the
							// attribute name "D" rather than "IND".
							if (!attributes.ContainsKey("D"))
							{
								attributes.Add("D", string.IsNullOrWhiteSpace(w_ModeCvert.m_D1D2) ? "" : w_ModeCvert.m_D1D2);
							}
							if (!attributes.ContainsKey("1D1D2"))
							{
								attributes.Add("1D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[0].m_D1D2) ? "" : w_ModeCvert.m_Branch[0].m_D1D2);
							}
							if (!attributes.ContainsKey("2D1D2"))
							{
								attributes.Add("2D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[1].m_D1D2) ? "" : w_ModeCvert.m_Branch[1].m_D1D2);
							}
							if (!attributes.ContainsKey("POWERINFO"))
							{
								attributes.Add("POWERINFO", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
							}
							if (!attributes.ContainsKey("LN"))
							{
								attributes.Add("LN", string.IsNullOrWhiteSpace(w_ModeCvert.m_PowerTerminal) ? "" : w_ModeCvert.m_PowerTerminal);
							}
							if (!attributes.ContainsKey("BREAK"))
							{
								string wringDia = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
								string breaker = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
								string breakInfo = $"{breaker}{"A"},{wringDia}{UnitsSymbol.WringDiaSymbol}";
								attributes.Add("BREAK", string.IsNullOrWhiteSpace(breakInfo) ? "" : breakInfo);
							}
							block = cad.InsertBlock(Layer.Hidden, cursor.X, cursor.Y, "NCHS2C", attributes);
							cad.SetEntityColor(block, 0);
							converterPoint.X = cursor.X;
							converterPoint.Y = cursor.Y;
							DrawHeatRecIdu(cursor, w_ModeCvert, ref iduEnd);
							// Same rule as the one-branch case, with a default height of 200.
							if (!(Math.Abs(iduEnd.Y) < Math.Abs(cursor.Y - 200)))
							{
								cursor.Y = iduEnd.Y - 50;
							}
							else
							{
								cursor.Y -= 200;
							}
							break;
						case DevType.ModeCvert4:
							if (!attributes.ContainsKey("MODEL"))
							{
								attributes.Add("MODEL", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
							}
							if (!attributes.ContainsKey("IND"))
							{
								attributes.Add("IND", string.IsNullOrWhiteSpace(w_ModeCvert.m_D1D2) ? "" : w_ModeCvert.m_D1D2);
							}
							if (!attributes.ContainsKey("1D1D2"))
							{
								attributes.Add("1D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[0].m_D1D2) ? "" : w_ModeCvert.m_Branch[0].m_D1D2);
							}
							if (!attributes.ContainsKey("2D1D2"))
							{
								attributes.Add("2D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[1].m_D1D2) ? "" : w_ModeCvert.m_Branch[1].m_D1D2);
							}
							if (!attributes.ContainsKey("3D1D2"))
							{
								attributes.Add("3D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[2].m_D1D2) ? "" : w_ModeCvert.m_Branch[2].m_D1D2);
							}
							if (!attributes.ContainsKey("4D1D2"))
							{
								attributes.Add("4D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[3].m_D1D2) ? "" : w_ModeCvert.m_Branch[3].m_D1D2);
							}
							if (!attributes.ContainsKey("POWERINFO"))
							{
								attributes.Add("POWERINFO", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
							}
							if (!attributes.ContainsKey("LN"))
							{
								attributes.Add("LN", string.IsNullOrWhiteSpace(w_ModeCvert.m_PowerTerminal) ? "" : w_ModeCvert.m_PowerTerminal);
							}
							if (!attributes.ContainsKey("BREAK"))
							{
								string wringDia = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
								string breaker = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
								string breakInfo = $"{breaker}{"A"},{wringDia}{UnitsSymbol.WringDiaSymbol}";
								attributes.Add("BREAK", string.IsNullOrWhiteSpace(breakInfo) ? "" : breakInfo);
							}
							block = cad.InsertBlock(Layer.Hidden, cursor.X, cursor.Y, "NCHS4C", attributes);
							cad.SetEntityColor(block, 0);
							converterPoint.X = cursor.X;
							converterPoint.Y = cursor.Y;
							DrawHeatRecIdu(cursor, w_ModeCvert, ref iduEnd);
							// Same rule, with a default height of 250.
							if (!(Math.Abs(iduEnd.Y) < Math.Abs(cursor.Y - 250)))
							{
								cursor.Y = iduEnd.Y - 50;
							}
							else
							{
								cursor.Y -= 250;
							}
							break;
						case DevType.ModeCvert8:
							if (!attributes.ContainsKey("MODEL"))
							{
								attributes.Add("MODEL", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
							}
							if (!attributes.ContainsKey("IND"))
							{
								attributes.Add("IND", string.IsNullOrWhiteSpace(w_ModeCvert.m_D1D2) ? "" : w_ModeCvert.m_D1D2);
							}
							if (!attributes.ContainsKey("1D1D2"))
							{
								attributes.Add("1D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[0].m_D1D2) ? "" : w_ModeCvert.m_Branch[0].m_D1D2);
							}
							if (!attributes.ContainsKey("2D1D2"))
							{
								attributes.Add("2D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[1].m_D1D2) ? "" : w_ModeCvert.m_Branch[1].m_D1D2);
							}
							if (!attributes.ContainsKey("3D1D2"))
							{
								attributes.Add("3D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[2].m_D1D2) ? "" : w_ModeCvert.m_Branch[2].m_D1D2);
							}
							if (!attributes.ContainsKey("4D1D2"))
							{
								attributes.Add("4D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[3].m_D1D2) ? "" : w_ModeCvert.m_Branch[3].m_D1D2);
							}
							if (!attributes.ContainsKey("5D1D2"))
							{
								attributes.Add("5D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[4].m_D1D2) ? "" : w_ModeCvert.m_Branch[4].m_D1D2);
							}
							if (!attributes.ContainsKey("6D1D2"))
							{
								attributes.Add("6D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[5].m_D1D2) ? "" : w_ModeCvert.m_Branch[5].m_D1D2);
							}
							if (!attributes.ContainsKey("7D1D2"))
							{
								attributes.Add("7D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[6].m_D1D2) ? "" : w_ModeCvert.m_Branch[6].m_D1D2);
							}
							if (!attributes.ContainsKey("8D1D2"))
							{
								attributes.Add("8D1D2", string.IsNullOrWhiteSpace(w_ModeCvert.m_Branch[7].m_D1D2) ? "" : w_ModeCvert.m_Branch[7].m_D1D2);
							}
							if (!attributes.ContainsKey("POWERINFO"))
							{
								attributes.Add("POWERINFO", string.IsNullOrWhiteSpace(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ? "" : w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
							}
							if (!attributes.ContainsKey("LN"))
							{
								attributes.Add("LN", string.IsNullOrWhiteSpace(w_ModeCvert.m_PowerTerminal) ? "" : w_ModeCvert.m_PowerTerminal);
							}
							if (!attributes.ContainsKey("BREAK"))
							{
								string wringDia = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
								string breaker = w_ModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(w_ModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
								string breakInfo = $"{breaker}{"A"},{wringDia}{UnitsSymbol.WringDiaSymbol}";
								attributes.Add("BREAK", string.IsNullOrWhiteSpace(breakInfo) ? "" : breakInfo);
							}
							block = cad.InsertBlock(Layer.Hidden, cursor.X, cursor.Y, "NCHS8C", attributes);
							cad.SetEntityColor(block, 0);
							converterPoint.X = cursor.X;
							converterPoint.Y = cursor.Y;
							DrawHeatRecIdu(cursor, w_ModeCvert, ref iduEnd);
							// Same rule, with a default height of 350.
							if (!(Math.Abs(iduEnd.Y) < Math.Abs(cursor.Y - 350)))
							{
								cursor.Y = iduEnd.Y - 50;
							}
							else
							{
								cursor.Y -= 350;
							}
							break;
						}
						// Everything after this runs only once, on the last converter. It draws
						// the tail line and places the matching resistance, plus the central
						// controller when one exists.
						previousLine = lineKey;
						if (i != hWHeatRecoveryWringSys.m_ModeCvert.Count - 1)
						{
							continue;
						}
						Point ccPoint = new Point(0, 0);
						Point mrPoint = new Point(0, 0);
						// Each outdoor unit is taken as 200 units tall. For example, two units
						// give a stack 400 deep.
						int oduHeight = hWHeatRecoveryWringSys.m_ODU.Count * 200;
						WringLineDic.Add("CCHeatRecLine", new List<Point>());
						// Decides whether the last converter already sits below the outdoor-unit
						// stack. For example, converterPoint.Y = -500 gives 512 > 400, so the line
						// can run straight left. Otherwise it must first drop below the stack.
						if (Math.Abs(converterPoint.Y - 12) > Math.Abs(oduHeight))
						{
							p.X = converterPoint.X;
							p.Y = converterPoint.Y - 12;
							WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
							if (hWHeatRecoveryWringSys.m_LocalCentralController != null)
							{
								// From X0 = converterPoint.X the line runs to X0-113, dips to
								// (X0-125, Y-12), rises back at X0-137, and continues to X0-150.
								p.X += -113;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y += 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								// With a controller, the controller sits at X0-150 and the
								// resistance 150 further left at X0-300. The line stops at
								// (X0-250, Y-12), 50 short of the resistance point and 12 below
								// it.
								p.X = converterPoint.X - 150;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								ccPoint.X = p.X;
								ccPoint.Y = p.Y;
								mrPoint.X = p.X - 150;
								mrPoint.Y = p.Y;
								p.X += -88;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								Dictionary<string, string> ccAttributes = new Dictionary<string, string>();
								if (!ccAttributes.ContainsKey("NAME"))
								{
									// currentSys.m_WringSys is the same object as
									// hWHeatRecoveryWringSys, so the null check above covers this
									// access.
									ccAttributes.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
								}
								block = cad.InsertBlock(Layer.Hidden, ccPoint.X, ccPoint.Y, "CC", ccAttributes);
								cad.SetEntityColor(block, 0);
								Dictionary<string, string> mrAttributes = new Dictionary<string, string>();
								if (!mrAttributes.ContainsKey("NAME"))
								{
									mrAttributes.Add("NAME", "Matching resistance");
								}
								block = cad.InsertBlock(Layer.Hidden, mrPoint.X, mrPoint.Y, "MR", mrAttributes);
								cad.SetEntityColor(block, 0);
							}
							else
							{
								// Without a controller, the resistance sits at X0-150. The line
								// ends 50 to its right and 12 below, at X0-100, as in the
								// controller case.
								mrPoint.X = p.X - 150;
								mrPoint.Y = p.Y;
								p.X += -88;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								Dictionary<string, string> mrAttributes = new Dictionary<string, string>();
								if (!mrAttributes.ContainsKey("NAME"))
								{
									mrAttributes.Add("NAME", "Matching resistance");
								}
								block = cad.InsertBlock(Layer.Hidden, mrPoint.X, mrPoint.Y, "MR", mrAttributes);
								cad.SetEntityColor(block, 0);
							}
						}
						else
						{
							// The converter is not below the stack, so the line chamfers left by
							// 12 and then drops to 50 + 12 under the stack bottom. For example,
							// with origin.Y = 0 and two units, it drops to Y = -462.
							p.X = converterPoint.X;
							p.Y = converterPoint.Y - 12;
							WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
							p.X -= 12;
							p.Y -= 12;
							WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
							// From here the horizontal run starts at X0-12, so the dip lands at
							// X0-137 to X0-149 before the line snaps to X0-150.
							p.Y = origin.Y - oduHeight - 50 - 12;
							WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
							if (hWHeatRecoveryWringSys.m_LocalCentralController != null)
							{
								p.X += -113;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y += 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X = converterPoint.X - 150;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								// In this branch the controller block is placed 12 to the left of
								// the line end, at X0-162. The resistance is still at X0-300.
								ccPoint.X = p.X - 12;
								ccPoint.Y = p.Y;
								mrPoint.X = p.X - 150;
								mrPoint.Y = p.Y;
								p.X += -88;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								Dictionary<string, string> ccAttributes = new Dictionary<string, string>();
								if (!ccAttributes.ContainsKey("NAME"))
								{
									ccAttributes.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
								}
								block = cad.InsertBlock(Layer.Hidden, ccPoint.X, ccPoint.Y, "CC", ccAttributes);
								cad.SetEntityColor(block, 0);
								Dictionary<string, string> mrAttributes = new Dictionary<string, string>();
								if (!mrAttributes.ContainsKey("NAME"))
								{
									mrAttributes.Add("NAME", "Matching resistance");
								}
								block = cad.InsertBlock(Layer.Hidden, mrPoint.X, mrPoint.Y, "MR", mrAttributes);
								cad.SetEntityColor(block, 0);
							}
							else
							{
								// p.X is X0-12 here, so the resistance sits at X0-162 and the line
								// ends at X0-112.
								mrPoint.X = p.X - 150;
								mrPoint.Y = p.Y;
								p.X += -88;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								p.X -= 12;
								p.Y -= 12;
								WringLineDic["CCHeatRecLine"].Add(new Point(p.X, p.Y));
								Dictionary<string, string> mrAttributes = new Dictionary<string, string>();
								if (!mrAttributes.ContainsKey("NAME"))
								{
									mrAttributes.Add("NAME", "Matching resistance");
								}
								block = cad.InsertBlock(Layer.Hidden, mrPoint.X, mrPoint.Y, "MR", mrAttributes);
								cad.SetEntityColor(block, 0);
							}
						}
					}
				}
				// Every line gathered by this method and its helpers is drawn in one pass at the
				// end, each through ConnectLine with the argument 5.
				foreach (KeyValuePair<string, List<Point>> item in WringLineDic)
				{
					cad.ConnectLine(item.Value, 5);
				}
			}
			catch (Exception ex)
			{
				// Exceptions pass to the caller. Blocks already inserted before the failure stay
				// in the drawing.
				throw ex;
			}
		}

		/// <summary>
		/// Places the global controller block to the left of the lowest outdoor unit and records
		/// its connecting line under "GCLine". The line is drawn later by DrawHeatRecovery's final
		/// loop.
		/// </summary>
		private void DrawGlobalControlGroup(BaseWringSys WringSys, Point p)
		{
			// Drawing goes ahead only when IsGlobalControlGroupIDListEmpty returns true. Otherwise
			// the method returns without adding anything.
			if (!WringSys.IsGlobalControlGroupIDListEmpty())
			{
				return;
			}
			// Finds the first control group in the current project whose own GUID equals the first
			// ID returned by the wiring system. If none matches, nothing is drawn.
			VRFProject.Project.Project currProject = PageConst.ProjectHelper.GetCurrProject();
			ControlGroup controlGroup = currProject.m_CentralizedControl.m_obControlGroups.FirstOrDefault((ControlGroup item) => item.m_GuidSelf == WringSys.GetFirstGlobalControlGroupIDList());
			if (controlGroup == null)
			{
				return;
			}
			object block = null;
			Point linePoint = default(Point);
			Point blockPoint = default(Point);
			// Moves down to the last outdoor unit, taking each unit as 200 tall. For example,
			// three units lower Y by 400, while zero units would raise it by 200. p is a copy, so
			// the caller's origin is unchanged.
			p.Y = p.Y - 200 * (WringSys.m_ODU.Count - 1);
			blockPoint.X = p.X - 150;
			blockPoint.Y = p.Y;
			// Add throws if "GCLine" is already present. DrawHeatRecovery calls this once per
			// fresh dictionary.
			WringLineDic.Add("GCLine", new List<Point>());
			linePoint.X = p.X;
			// The line starts 62 below the unit's point, 50 plus the usual 12.
			linePoint.Y = p.Y - 50 - 12;
			WringLineDic["GCLine"].Add(new Point
			{
				X = linePoint.X,
				Y = linePoint.Y
			});
			// Runs left to blockPoint.X + 37, which is p.X - 113.
			linePoint.X = blockPoint.X + 25 + 12;
			WringLineDic["GCLine"].Add(new Point
			{
				X = linePoint.X,
				Y = linePoint.Y
			});
			// Ends with a 12-unit diagonal up to (p.X - 125, p.Y - 50), level with the block's
			// connection.
			linePoint.X -= 12;
			linePoint.Y += 12;
			WringLineDic["GCLine"].Add(new Point
			{
				X = linePoint.X,
				Y = linePoint.Y
			});
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			if (!attributes.ContainsKey("NAME"))
			{
				attributes.Add("NAME", string.IsNullOrWhiteSpace(controlGroup.m_GlobalController.m_strModelCustomer) ? "" : controlGroup.m_GlobalController.m_strModelCustomer);
			}
			// The block sits 150 left of the units on the Hidden layer, and 0 is passed to
			// SetEntityColor, as with the other blocks.
			block = cad.InsertBlock(Layer.Hidden, blockPoint.X, blockPoint.Y, "CC1", attributes);
			cad.SetEntityColor(block, 0);
		}
	}
}
