/*
 * Lays out the wiring grid for one component's terminals. It wraps each low-level connection in a
 * `SimWire_VM`, splits each terminal's wires into left (Position 1) and right (any other
 * position), and flags the first and last wire of every connector. It then gives each terminal a
 * block of rows starting at row 2, records the top and bottom rows each cable spans on each side,
 * and packs the cable spines into columns so that overlapping row ranges never share one.
 */
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Drawing;
using System.Drawing.Imaging;

namespace Telbevex.Base.ViewModels.SimConnections {
    public class SimComponentTerminalWiring_VM {

        // Instance variables.
        public List<ComponentTerminalWiring_CableDetails> cableDetails_left = new List<ComponentTerminalWiring_CableDetails>();
        public List<ComponentTerminalWiring_CableDetails> cableDetails_right = new List<ComponentTerminalWiring_CableDetails>();
        /// <summary>
        /// Spine columns are zero-based, so this is the highest column index used, plus one.
        /// </summary>
        public int colsNeededForVBars_Left;
        public int colsNeededForVBars_Right;
        public int colsNeededForJumpers;
        public List<ComponentTerminalWiring_TerminalRow> termsAndWiring = new List<ComponentTerminalWiring_TerminalRow>();

        // Casing for serialisation.
        public List<XObj> ConnPnts { get; set; }
        public List<SimWire_VM> Wiring { get; set; }

        // Constructors.
        public SimComponentTerminalWiring_VM() { }
        /// <summary>
        /// `connPnts` and `wiring` must be non-null. The steps depend on each other in order:
        /// terminal rows query `Wiring`, cable spans use terminal indexes, and columns use cable
        /// spans.
        /// </summary>
        public SimComponentTerminalWiring_VM(List<XObj> connPnts, List<XLowLevelConn> wiring) {
            this.ConnPnts = connPnts;
            this.Wiring = new List<SimWire_VM>();
            int current_index;
            ComponentTerminalWiring_CableDetails cable;

            // Convert XLowLevelConn's to SimWire_VM's.
            foreach (XLowLevelConn llc in wiring) this.Wiring.Add(new SimWire_VM(llc));

            // Populate the terminals-and-wiring collection with look-ups. One for each terminal.
            foreach (XObj term in connPnts) {
                this.termsAndWiring.Add(new ComponentTerminalWiring_TerminalRow {
                    term = term,
                    leftWires = (from q in this.Wiring where q.llc.Component_ConnPnt_id == term.id && q.llc.Position == 1 select q).ToList(),
                    rightWires = (from q in this.Wiring where q.llc.Component_ConnPnt_id == term.id && q.llc.Position != 1 select q).ToList()
                });
            }

            // Work out firsts and lasts for each wire.
            foreach (var gl in from q in Wiring group q by q.llc.Connector_id) {
                // Grouping keeps the order of `Wiring`, so the flags go to each connector's first
                // and last wire in input order; a connector with a single wire gets both flags.
                var gd = gl.ToList();
                gd[0].IsFirstWire = true;
                gd[gd.Count - 1].IsLastWire = true;
            }

            // Work out all the indexes into the wiring table.
            current_index = 2;
            foreach (var tw in this.termsAndWiring) {
                tw.index = current_index;
                // Amounts to the larger side's wire count, with a floor of one row for a terminal
                // that has no wires. A terminal at row 2 with 3 left wires and 1 right wire takes
                // rows 2 to 4, and the next terminal starts at row 5.
                if (tw.leftWires.Count > tw.rightWires.Count) {
                    tw.maxWireCount = tw.leftWires.Count;
                } else {
                    if (tw.rightWires.Count > tw.leftWires.Count) {
                        tw.maxWireCount = tw.rightWires.Count;
                    } else {
                        tw.maxWireCount = Math.Max(tw.leftWires.Count, 1);
                    }
                }
                current_index += tw.maxWireCount;
            }

            // Work out the start and ends for each cable.
            foreach (var tw in termsAndWiring) {
                // Each side's wires sit on consecutive rows from the terminal's first row. The
                // first sighting of a cable sets both its ends; terminals come in rising row
                // order, so later sightings only move the bottom down.
                current_index = tw.index;
                foreach (var lw in tw.leftWires) {
                    cable = ContainsCable(cableDetails_left, lw.llc.Connector_id);
                    if (cable == null) {
                        cableDetails_left.Add(new ComponentTerminalWiring_CableDetails { 
                            cable_id = lw.llc.Connector_id, 
                            cable_Desc = lw.llc.Connector_Description, 
                            rowIndex_Bottom = current_index, 
                            rowIndex_Top = current_index
                        });
                    } else {
                        cable.rowIndex_Bottom = current_index;
                    }
                    current_index++;
                }
                current_index = tw.index;
                foreach (var rw in tw.rightWires) {
                    cable = ContainsCable(cableDetails_right, rw.llc.Connector_id);
                    if (cable == null) {
                        cableDetails_right.Add(new ComponentTerminalWiring_CableDetails {
                            cable_id = rw.llc.Connector_id,
                            cable_Desc = rw.llc.Connector_Description,
                            rowIndex_Bottom = current_index,
                            rowIndex_Top = current_index
                        });
                    } else {
                        cable.rowIndex_Bottom = current_index;
                    }
                    current_index++;
                }
            }

            // Work out the horizontal positions of the vertical spines for the LHS.
            List<RectangleF> existing = new List<RectangleF>();
            foreach (var cab in cableDetails_left) {
                // Cables take columns greedily in order of first appearance, each using the lowest
                // column free over its rows.
                cab.colIndex = this.GetFirstIndexForRange(existing, cab.rowIndex_Top, cab.rowIndex_Bottom);
                if (cab.colIndex > this.colsNeededForVBars_Left) {
                    this.colsNeededForVBars_Left = cab.colIndex;
                }
            }
            // This turns the highest index into a column count; with no cables the count is still
            // 1.
            this.colsNeededForVBars_Left++;

            // Work out the horizontal positions of the vertical spines for the RHS.
            existing = new List<RectangleF>();
            foreach (var cab in cableDetails_right) {
                cab.colIndex = this.GetFirstIndexForRange(existing, cab.rowIndex_Top, cab.rowIndex_Bottom);
                if (cab.colIndex > this.colsNeededForVBars_Right) {
                    this.colsNeededForVBars_Right = cab.colIndex;
                }
            }
            this.colsNeededForVBars_Right++;
        }

        // All other methods.        
        public ComponentTerminalWiring_CableDetails ContainsCable(List<ComponentTerminalWiring_CableDetails> cableDetails, int cable_id) {
            foreach (var item in cableDetails) {
                if (item.cable_id == cable_id) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A spine is modelled as a rectangle 0.5 wide centred on its column, reaching half a row
        /// beyond its top and bottom rows. It moves one column right until it meets no placed
        /// rectangle, and is then recorded. Rows 2 to 4 go to column 0. Rows 5 to 6 only touch it
        /// at 4.5, which gives a zero-height intersection that counts as empty, so they also get
        /// column 0. Rows 4 to 6 overlap it and move to column 1.
        /// </summary>
        private int GetFirstIndexForRange(List<RectangleF> existing, int top, int bot) {
            RectangleF intersection;
            RectangleF rect = new RectangleF(-0.25f, (float)(top - 0.5), 0.5f, (float)(bot - top + 1));
            bool b = true;
            do {
                b = false;
                foreach (var ex in existing) {
                    intersection = RectangleF.Intersect(rect, ex);
                    if (!intersection.IsEmpty) {
                        rect.X += 1;
                        b = true;
                        break;
                    }
                }
            } while (b);
            existing.Add(rect);
            // X is always some column n minus 0.25, which rounds to the nearest integer, n.
            return Convert.ToInt32(rect.X);
        }
    }
}
