/*
 * Shows one of five quadrant images at a single spot. The constructor stacks the labels on top of
 * each other and tags each one with its Quadrant value. Setting Quadrant or IsSYMOS calls
 * ShowQuadrant, which maps the value and then sets which label is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static GALMEZA.Library.MyGeo;

namespace GALMEZA.Symos97.GUI {
    public partial class uscQuadrantSemaphore : UserControl {
        private Quadrant _Quadrant;
        private List<Label> _Labels = new List<Label>(5);
        private bool _IsSYMOS = true;

        public uscQuadrantSemaphore() {
            InitializeComponent();

            // Moves the four hidden labels onto labQuadrant0 at (0,0). The control is only 42x42,
            // and their designer positions lie outside it.
            labQuadrant1.Location = labQuadrant0.Location;
            labQuadrant2.Location = labQuadrant0.Location;
            labQuadrant3.Location = labQuadrant0.Location;
            labQuadrant4.Location = labQuadrant0.Location;

            // ShowQuadrant compares these tags with the mapped quadrant.
            labQuadrant0.Tag = Quadrant.Quadrant0_NA;
            labQuadrant1.Tag = Quadrant.Quadrant1_I;
            labQuadrant2.Tag = Quadrant.Quadrant2_II;
            labQuadrant3.Tag = Quadrant.Quadrant3_III;
            labQuadrant4.Tag = Quadrant.Quadrant4_IV;

            _Labels.Add(labQuadrant0);
            _Labels.Add(labQuadrant1);
            _Labels.Add(labQuadrant2);
            _Labels.Add(labQuadrant3);
            _Labels.Add(labQuadrant4);

        }


        /// <summary>
        /// Quadrante corrente.
        /// </summary>
        public Quadrant Quadrant {
            get { return _Quadrant; }
            set { _Quadrant = value; ShowQuadrant(); }
        }



        private void ShowQuadrant() {
            Quadrant app = _Quadrant;
            if (_IsSYMOS) {
                switch (_Quadrant) {
                    case Quadrant.Quadrant1_I: app = Quadrant.Quadrant4_IV; break;
                    case Quadrant.Quadrant2_II: app = Quadrant.Quadrant3_III; break;
                    case Quadrant.Quadrant3_III: app = Quadrant.Quadrant2_II; break;
                    case Quadrant.Quadrant4_IV: app = Quadrant.Quadrant1_I; break;
                    default: app = _Quadrant; break;
                }
            }

            // One label is shown when app matches its tag. Any other value hides all five.
            foreach (Label l in _Labels) {
                Quadrant quadrant = (Quadrant)l.Tag;
                l.Visible = quadrant == app;
            }
        }


        private void uscQuadrantSemaphore_Resize(object sender, EventArgs e) {

        }

        /// <summary>
        /// Indica se la modalità è SYMOS.
        /// </summary>
        public bool IsSYMOS {
            get { return _IsSYMOS; }
            set { _IsSYMOS = value; ShowQuadrant(); }
        }
    }
}
