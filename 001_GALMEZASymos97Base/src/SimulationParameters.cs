/*
 * Holds the settings that a simulation run reads and persists them as attributes of a single
 * SimulationParameters child element. Setters report edits to MutableObjects change tracking,
 * either through SetValue or by comparing first and then calling SetChange. Load and Save write
 * the fields directly, bypassing the setters, and then clear the change flag, so reading or
 * writing a file leaves the object marked unchanged. Clone copies the values through the public
 * setters into a fresh instance.
 */
using System;
using System.Xml;

using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base {

    public class SimulationParameters : MutableObjects, IXmlPersistency, ICloneable {

        /// <summary>
        /// Element name that Load looks for and Save creates; together with the attribute keys
        /// below, it is the on-disk format, so renaming any of them stops existing files from
        /// loading those values.
        /// </summary>
        private const string nodeKeyGeneral = "SimulationParameters";

        private const string attrKeySegmentStep = "segmentStep";
        private const string attrKeyAltitudeAssesmentMode = "altitudeAssesmentMode";
        private const string attrKeyConcentrationCalculateMode = "concentrationCalculateMode";
        private const string attrKeyCalculationInFreeAtmosphere = "calculationInFreeAtmosphere";
        private const string attrKeyCalculationQuotientOfPollutionSourceGroup = "calculationQuotientOfPollutionSourceGroup";
        private const string attrKeyWindRoseAngularRotation = "windRoseAngularRotation";

        /// <summary>
        /// Defaults to 10; the setter accepts only values above 0.
        /// </summary>
        private int m_SegmentStep = 10;
        private AltitudeAssesmentModeEnum m_AltitudeAssesmentMode = AltitudeAssesmentModeEnum.BySquare;
        /// <summary>
        /// Starts at the enum's default value; SimulationResult overwrites it for gas components.
        /// </summary>
        private ConcentrationCalculateModeEnum m_ConcentrationCalculateMode;
        private bool m_CalculationInFreeAtmosphere;
        private bool m_CalculationQuotientOfPollutionSourceGroup;
        /// <summary>
        /// Degrees added to every wind direction by the engines before the sum is wrapped modulo
        /// 360.
        /// </summary>
        private double m_WindRoseAngularRotation;

        public SimulationParameters() {
        }

        public int SegmentStep {
            get { return m_SegmentStep; }
            set { 
                // Zero or negative values throw ArgumentOutOfRangeException and leave both the
                // value and the change flag as they were.
                if (value > 0) {
                    SetValue(ref m_SegmentStep, value);
                }
                else {
                    throw new ArgumentOutOfRangeException("SegmentStep", value, "Value has to be greater than 0.");
                }
            }
        }

        public AltitudeAssesmentModeEnum AltitudeAssesmentMode {
            get { return m_AltitudeAssesmentMode; }
            set {
                // A change is flagged only when the mode really differs, so assigning the same
                // value keeps the object unmodified.
                if (m_AltitudeAssesmentMode != value) {
                    m_AltitudeAssesmentMode = value;
                    SetChange();
                }
            }
        }

        public ConcentrationCalculateModeEnum ConcentrationCalculateMode {
            get { return m_ConcentrationCalculateMode; }
            set {
                if (m_ConcentrationCalculateMode != value) {
                    m_ConcentrationCalculateMode = value;
                    SetChange();
                }
            }
        }

        public bool CalculationInFreeAtmosphere {
            get { return m_CalculationInFreeAtmosphere; }
            set { SetValue(ref m_CalculationInFreeAtmosphere, value); }
        }

        public bool CalculationQuotientOfPollutionSourceGroup {
            get { return m_CalculationQuotientOfPollutionSourceGroup; }
            set {
                if (m_CalculationQuotientOfPollutionSourceGroup != value) {
                    m_CalculationQuotientOfPollutionSourceGroup = value;
                    SetChange();
                }
            }
        }

        public double WindRoseAngularRotation {
            get { return m_WindRoseAngularRotation; }
            set { SetValue(ref m_WindRoseAngularRotation, value); }
        }

        public void Load(XmlNode node) {
            // With no matching element every field keeps its current value; for each attribute,
            // the current value is also the fallback when that attribute is absent.
            XmlNode n = node.SelectSingleNode(nodeKeyGeneral);
            if (n != null) {
                m_SegmentStep = MyXml.GetAttribute(n, attrKeySegmentStep, m_SegmentStep);
                // Enum values are stored by name and parsed back, so a name that the enum does not
                // define makes Enum.Parse throw.
                m_AltitudeAssesmentMode = (AltitudeAssesmentModeEnum)Enum.Parse(typeof(AltitudeAssesmentModeEnum), MyXml.GetAttribute(n, attrKeyAltitudeAssesmentMode, m_AltitudeAssesmentMode.ToString()));
                m_ConcentrationCalculateMode = (ConcentrationCalculateModeEnum)Enum.Parse(typeof(ConcentrationCalculateModeEnum), MyXml.GetAttribute(n, attrKeyConcentrationCalculateMode, m_ConcentrationCalculateMode.ToString()));
                m_CalculationInFreeAtmosphere = MyXml.GetAttribute(n, attrKeyCalculationInFreeAtmosphere, m_CalculationInFreeAtmosphere);
                m_CalculationQuotientOfPollutionSourceGroup = MyXml.GetAttribute(n, attrKeyCalculationQuotientOfPollutionSourceGroup, m_CalculationQuotientOfPollutionSourceGroup);
                m_WindRoseAngularRotation = MyXml.GetAttribute(n, attrKeyWindRoseAngularRotation, m_WindRoseAngularRotation);
            }
            // Runs even when the element is missing, so every Load ends with the object marked
            // unchanged.
            SetChange(false);
        }

        public void Save(XmlNode node) {
            // The element is created in node's owner document and appended under node, then filled
            // with one attribute per field.
            XmlNode co = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, string.Empty);
            MyXml.SetAttribute(co, attrKeySegmentStep, m_SegmentStep);
            MyXml.SetAttribute(co, attrKeyAltitudeAssesmentMode, m_AltitudeAssesmentMode.ToString());
            MyXml.SetAttribute(co, attrKeyConcentrationCalculateMode, m_ConcentrationCalculateMode.ToString());
            MyXml.SetAttribute(co, attrKeyCalculationInFreeAtmosphere, m_CalculationInFreeAtmosphere);
            MyXml.SetAttribute(co, attrKeyCalculationQuotientOfPollutionSourceGroup, m_CalculationQuotientOfPollutionSourceGroup);
            MyXml.SetAttribute(co, attrKeyWindRoseAngularRotation, m_WindRoseAngularRotation);
            node.AppendChild(co);
            // Saving also clears the change flag.
            SetChange(false);
        }

        public object Clone() {
            // Going through the setters means SegmentStep is validated again and the copy's own
            // change tracking sees each assignment.
            return new SimulationParameters() {
                SegmentStep = this.m_SegmentStep,
                AltitudeAssesmentMode = this.m_AltitudeAssesmentMode,
                ConcentrationCalculateMode = this.m_ConcentrationCalculateMode,
                CalculationInFreeAtmosphere = this.m_CalculationInFreeAtmosphere,
                CalculationQuotientOfPollutionSourceGroup = this.m_CalculationQuotientOfPollutionSourceGroup,
                WindRoseAngularRotation = this.m_WindRoseAngularRotation
            };
        }
    }
}
