/*
 * Wraps simulator wiring data into row view models for mobile grids. A component terminal row is
 * split into left, right and combined wire lists. A connector row pairs a middle cable-side object
 * with the wire on each side. Both row types turn caller-supplied widths into GridLength values
 * for the bound layout's columns. Everything is computed once in the constructors, and the
 * properties are plain settable holders that raise no change events.
 */
using Telbevex.Base;
using Telbevex.Base.External;
using Telbevex.Base.Objects.Sim;
using Telbevex.Base.ViewModels.SimConnections;

namespace Telbevex.MobileMAUI.Views.DAD.Connections
{
  
    /// <summary>
    /// Holds one side's wire list for a terminal row, together with the parent wiring view model it
    /// came from.
    /// </summary>
    public class MobileComponentWiringRowSide_VM
    {
        Telbevex.Base.ViewModels.SimConnections.SimComponentTerminalWiring_VM parent;
        public List<SimWire_VM> Wires { get; set; } = null;

        public MobileComponentWiringRowSide_VM(Telbevex.Base.ViewModels.SimConnections.SimComponentTerminalWiring_VM parent, List<SimWire_VM> wires)
        {
            this.parent = parent;
            // The list is stored by reference, not copied, so LeftSide and RightSide share their
            // lists with the source terminal row.
            this.Wires = wires;
        }


    }


    public class MobileComponentWiringRow_VM
    {
        Telbevex.Base.ViewModels.SimConnections.ComponentTerminalWiring_TerminalRow row;

        public XObj Term { get; set; } = null;


        public MobileComponentWiringRowSide_VM CombinedSides { get; set; } = null;
        public MobileComponentWiringRowSide_VM LeftSide { get; set; } = null;
        public MobileComponentWiringRowSide_VM RightSide { get; set; } = null;

        public GridLength LSideWidth { get; set; }
        public GridLength TermWidth { get; set; }
        public GridLength RSideWidth { get; set; }

        public MobileComponentWiringRow_VM(Telbevex.Base.ViewModels.SimConnections.SimComponentTerminalWiring_VM parent, Telbevex.Base.ViewModels.SimConnections.ComponentTerminalWiring_TerminalRow row, double LSideWidth, double TermWidth, double RSideWidth)
        {
            this.row = row;

            Term = row.term;
            LeftSide = new MobileComponentWiringRowSide_VM(parent, row.leftWires);
            RightSide = new MobileComponentWiringRowSide_VM(parent, row.rightWires);

            // ToList makes a new list, sorted by connector description and then by wire
            // description, so appending the right wires below leaves row.leftWires untouched. Each
            // side is sorted separately, with the left wires first: left {B, A} and right {A} give
            // A(left), B(left), A(right).
            CombinedSides = new MobileComponentWiringRowSide_VM(parent, row.leftWires.OrderBy(x => x.llc.Connector_Description).ThenBy(n => n.llc.ConnectorWire_Description).ToList());
            foreach(var r in row.rightWires.OrderBy(x => x.llc.Connector_Description).ThenBy(n => n.llc.ConnectorWire_Description).ToList())
            {
                CombinedSides.Wires.Add(r);
            }

            // These are absolute widths, not star or auto sizes.
            this.LSideWidth = new GridLength(LSideWidth);
            this.TermWidth = new GridLength(TermWidth);
            this.RSideWidth = new GridLength(RSideWidth);
        }

    }


    //******************************************
    //
    //          CONNECTOR WIRING ROW VM
    //
    //******************************************
    public class MobileConnectorWiringRow_VM
    {
        public SimBase_VM Middle { get; set; } = null;
        public Telbevex.Base.ViewModels.SimConnections.SimWire_VM LeftSide { get; set; } = null;
        public Telbevex.Base.ViewModels.SimConnections.SimWire_VM RightSide { get; set; } = null;


        public GridLength LComp { get; set; }
        public GridLength LTerm { get; set; }
        public GridLength LWire { get; set; }
        public GridLength Cable { get; set; }
        public GridLength RWire { get; set; }
        public GridLength RTerm { get; set; }
        public GridLength RComp { get; set; }



        /// <summary>
        /// LSide and RSide must each have at least three entries, ordered component, terminal,
        /// wire. The right side is mirrored, so its columns read wire, terminal, component going
        /// outward from the cable.
        /// </summary>
        public MobileConnectorWiringRow_VM(Tuple<SimBase_VM, Telbevex.Base.ViewModels.SimConnections.SimWire_VM, Telbevex.Base.ViewModels.SimConnections.SimWire_VM> cable_and_wiring, double[] LSide, double[] RSide)
        {
            LComp = new GridLength(LSide[0]);
            LTerm = new GridLength(LSide[1]);
            LWire = new GridLength(LSide[2]);
            // The cable column takes all the width left over after the six fixed columns.
            Cable = new GridLength(1, GridUnitType.Star);
            RWire = new GridLength(RSide[2]);
            RTerm = new GridLength(RSide[1]);
            RComp = new GridLength(RSide[0]);


            // With a null tuple the row still gets its widths, but Middle, LeftSide and RightSide
            // stay null.
            if (cable_and_wiring != null)
            {
                LeftSide = cable_and_wiring.Item2;
                Middle = cable_and_wiring.Item1;
                RightSide = cable_and_wiring.Item3;
            }

        }



    }
}
