/*
 * Holds the per-reference-point simulation results, turns them into DataTable rows and persists
 * them to XML. The abstract Result keeps the reference point, plus an optional exceeding-time
 * collection and an optional source-group quotient, each null when the run did not compute it.
 * ResultWithCM adds an average and per stability-class/wind-speed concentrations.
 * ResultWithMaxConcentration adds the maximum with the situation that produced it. Each subclass
 * appends its columns after the base columns and its values after the base values in the same
 * order, so table and rows stay aligned. ResultColl keys results by reference point, saves the
 * type name of one item, and recreates items of that type on load.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.Data;
using System.Globalization;
using System.Collections;

using GALMEZA.Library;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.Base
{
    /// <summary>
    /// Base class for all objects with simulation results.
    /// </summary>
    public abstract class Result : MutableObjects, IXmlPersistency
    {
        private const string nodeKeyExceedingTimeColl = "exceedingTimeColl";
        /// <summary>
        /// Names the XML attribute that links a saved result to its reference point by Id.
        /// </summary>
        internal const string attrKeyReferencePointId = "referencePointId";

        private ReferencePoint m_ReferencePoint;
        private ExceedingTimeColl m_ExceedingTimeColl;
        /// <summary>
        /// When this is null, no share columns or values are produced and nothing about shares is
        /// saved.
        /// </summary>
        private QuotientOfSourceGroup m_QuotientOfSourceGroup = null;
        /// <summary>
        /// This supplies the names of the share columns, while the values come from
        /// m_QuotientOfSourceGroup.
        /// </summary>
        private PollutionSourceGroupColl _PollutionSourceGroupColl;

        public abstract String Name { get; }

        /// <summary>
        /// The two flags decide whether the optional parts exist; every later method checks them
        /// for null.
        /// </summary>
        public Result(ReferencePoint referencePoint, PollutionSourceGroupColl pollutionSourceGroupColl, bool isComputeQuotientOfPollutionSourceGroup, ConcentrationColl concentrationColl, bool isComputeExceedingTime)
        {
            m_ReferencePoint = referencePoint;
            _PollutionSourceGroupColl = pollutionSourceGroupColl;
            if (isComputeQuotientOfPollutionSourceGroup)
            {
                m_QuotientOfSourceGroup = new QuotientOfSourceGroup(pollutionSourceGroupColl);
            }
            else
            {
                m_QuotientOfSourceGroup = null;
            }
            if (isComputeExceedingTime)
            {
                m_ExceedingTimeColl = new ExceedingTimeColl(concentrationColl);
            }
            else
            {
                m_ExceedingTimeColl = null;
            }
        }

        /// <summary>
        /// Used by ResultColl's factory to create an empty instance that Load then fills.
        /// </summary>
        internal Result()
        {
        }

        #region IComputeResultsDataTable
        /// <summary>
        /// Reference point for the current result.
        /// </summary>
        public ReferencePoint ReferencePoint
        {
            get { return m_ReferencePoint; }
        }

        /// <summary>
        /// Times for which the given concentrations are exceeded.
        /// </summary>
        public ExceedingTimeColl ExceedingTimeColl
        {
            get { return m_ExceedingTimeColl; }
        }

        /// <summary>
        /// Quotient that expresses the participation of individual
        /// source groups in the imission.
        /// </summary>
        public QuotientOfSourceGroup QuotientOfSourceGroup
        {
            get { return m_QuotientOfSourceGroup; }
        }

        /// <summary>
        /// Creates a data table with column for all relevant parameters.
        /// </summary>
        /// <returns>A new data table</returns>
        public virtual DataTable GetEmptyResultDataTable()
        {
            DataTable dataTable = new DataTable();
            // The five fixed columns must keep the same order as the first five values in
            // GetResultDataArray.
            dataTable.Columns.Add("number", typeof(Int32)).Caption = "Č. ref. bodu";
            dataTable.Columns.Add("x", typeof(Single)).Caption = "X-ová souřadnice ref. bodu";
            dataTable.Columns.Add("y", typeof(Single)).Caption = "Y-ová souřadnice ref. bodu";
            dataTable.Columns.Add("altitude", typeof(Single)).Caption = "Nadmořská výška ref. bodu";
            dataTable.Columns.Add("heightAboveGround", typeof(Single)).Caption = "Výška nad terénem ref. bodu";
            if (ExceedingTimeColl != null)
            {
                foreach (ExceedingTime exceedingTime in ExceedingTimeColl)
                {
                    // Invariant formatting keeps names locale-independent; a concentration of 50.5
                    // always gives the column T_50.5.
                    dataTable.Columns.Add(String.Format(NumberFormatInfo.InvariantInfo, "T_{0}", exceedingTime.Concentration), typeof(Double));
                }
            }
            if (m_QuotientOfSourceGroup != null)
            {
                // One column per group, named p_ plus the description; two groups with the same
                // description would make Columns.Add throw a DuplicateNameException.
                foreach (PollutionSourceGroup p in _PollutionSourceGroupColl)
                {
                    dataTable.Columns.Add(String.Format(NumberFormatInfo.InvariantInfo, "p_{0}", p.Description), typeof(Double)).Caption = String.Format("Podíl skupiny {0}", p.Description);
                }
            }
            return dataTable;
        }


        /// <summary>
        /// Gets the values of the result row for the reference point.
        /// </summary>
        /// <returns>Values in the order of the result data table columns.</returns>
        public virtual Object[] GetResultDataArray()
        {
            Int32 count = 0;
            // The size is the five fixed values plus one per exceeding time and one per quotient
            // item, matching the optional columns above.
            Object[] results = new Object[
                5
                + ((this.ExceedingTimeColl == null) ? 0 : this.ExceedingTimeColl.Count)
                + ((m_QuotientOfSourceGroup == null) ? 0 : m_QuotientOfSourceGroup.Count)];
            results[count++] = m_ReferencePoint.Number;
            results[count++] = m_ReferencePoint.Location.X;
            results[count++] = m_ReferencePoint.Location.Y;
            results[count++] = m_ReferencePoint.Altitude;
            results[count++] = m_ReferencePoint.HeightAboveGround;
            if (this.ExceedingTimeColl != null)
            {
                foreach (ExceedingTime exceedingTime in this.ExceedingTimeColl)
                {
                    results[count++] = exceedingTime.Time;
                }
            }
            if (m_QuotientOfSourceGroup != null)
            {
                // Shares are written as percentages. The quotient must hold one item per group in
                // _PollutionSourceGroupColl, in the same order, or the values shift against the p_
                // columns.
                foreach (QuotientOfSourceGroupItem item in m_QuotientOfSourceGroup.GetAsPercentage())
                {
                    results[count++] = item.Quotient;
                }
            }
            return results;
        }
        #endregion

        #region IXmlPersistency Members

        public virtual void Load(XmlNode node)
        {
            // Results need the lookup collections to resolve references, so only the overload
            // below can load them.
            throw new NotImplementedException("Result.Load(XmlNode node)");
        }

        public virtual void Load(XmlNode node, ReferencePointColl referencePointColl,
            WindRose windRose, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            String referencePointId = MyXml.GetAttribute(node, attrKeyReferencePointId, String.Empty);
            // The reference point is resolved from the saved Id, so referencePointColl must
            // already contain it.
            m_ReferencePoint = referencePointColl.GetFor(referencePointId);
            // The exceeding-time collection is always created on load, even when none was saved.
            m_ExceedingTimeColl = new ExceedingTimeColl();
            m_ExceedingTimeColl.Load(node);
            _PollutionSourceGroupColl = pollutionSourceGroupColl;
            m_QuotientOfSourceGroup = new QuotientOfSourceGroup();
            m_QuotientOfSourceGroup.Load(node, _PollutionSourceGroupColl);
            // An empty loaded quotient reverts to null, so no share columns are produced for
            // results saved without shares.
            if (m_QuotientOfSourceGroup.Count == 0)
            {
                m_QuotientOfSourceGroup = null;
            }
        }

        public virtual void Save(XmlNode node)
        {
            // Only the parts that exist are written, matching what Load reads back.
            MyXml.SetAttribute(node, attrKeyReferencePointId, m_ReferencePoint.Id);
            if (m_ExceedingTimeColl != null)
            {
                m_ExceedingTimeColl.Save(node);
            }
            if (m_QuotientOfSourceGroup != null)
            {
                m_QuotientOfSourceGroup.Save(node);
            }
            // Marks the object as unchanged once its state has been written.
            SetChange(false);
        }
        #endregion
    }

    /// <summary>
    /// Represent collection of <see cref="Result"/>. 
    /// It is used to store simulation results.
    /// </summary>
    public class ResultColl : MutableObjects, IEnumerable
    {
        private const string nodeKeyGeneral = "ResultColl";
        private const string attrKeyItemsClass = "itemsClass";


        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so each reference point can hold only one
        /// result.
        /// </summary>
        internal void Add(Result result)
        {
            m_ResultColl.Add(result.ReferencePoint, result);
        }

        /// <summary>
        /// Results are keyed by the ReferencePoint object itself, so lookups depend on that type's
        /// Equals and GetHashCode.
        /// </summary>
        private Hashtable m_ResultColl;
        public ResultColl(int capacity)
        {
            m_ResultColl = new Hashtable(capacity);
        }

        public int Count
	    {
		    get { return m_ResultColl.Count;}
	    }

        /// <summary>
        /// Result for the refernce point. 
        /// If there aren't any result returns null.
        /// </summary>
        public Result this[ReferencePoint referencePoint]
        {
            // Hashtable returns null for an absent key, so a missing point yields null.
            get { return m_ResultColl[referencePoint] as Result; }
        }

        #region IComputeResultsDataTable Members

        /// <summary>
        /// Converts <see cref="ResultColl"/> to <see cref="DataTable"/>.
        /// </summary>
        public DataTable GetAsDataTable()
        {
            // On an empty collection this is null and is returned as such.
            DataTable dataTable = this.GetEmptyResultDataTable();
            foreach (Result result in m_ResultColl.Values)
            {
                // The table has no primary key, so each call adds a new row.
                dataTable.LoadDataRow(result.GetResultDataArray(), LoadOption.PreserveChanges);
            }
            return dataTable;
        }

        public virtual DataTable GetEmptyResultDataTable()
        {
            // The columns come from one arbitrary result, so every result in the collection is
            // expected to have the same type and the same optional parts.
            Result firstResult = GetFirst();
            return (firstResult == null) ? null : firstResult.GetEmptyResultDataTable();
        }
       
        #endregion

        public Result GetFirst()
        {
            // Hashtable enumeration order is unspecified, so this is whichever result enumerates
            // first, not the first added.
            foreach (Result result in m_ResultColl.Values)
            {
                return result;
            }
            return null;
        }

        #region Load & Save

        /// <summary>
        /// Maps a saved type name to an empty instance of one of three result types; any other name
        /// gives null.
        /// </summary>
        private Result InstanceFactory(String className, XmlNode node)
        {
            Result result;
            switch (className)
            {
                case "YearlyConcentration": result = new YearlyConcentration(); break;
                case "DailyConcentration": result = new DailyConcentration(); break;
                case "ResultWithMaxConcentration": result = new ResultWithMaxConcentration(); break;
                default: result = null; break;
            }
            return result;
        }

        public void Load(XmlNode node, ReferencePointColl referencePointColl, WindRose windRose, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            XmlNode nodeGeneral = node.SelectSingleNode(nodeKeyGeneral);
            // A single class name covers every item, matching Save.
            String className = MyXml.GetAttribute(nodeGeneral, attrKeyItemsClass, String.Empty);
            XmlNodeList itemNodeList = XmlPersistency.GetNodeListForArrayList(nodeGeneral);
            // Replaces any previous contents rather than merging into them.
            m_ResultColl = new Hashtable(itemNodeList.Count);
            foreach (XmlNode itemNode in itemNodeList)
            {
                // Item nodes without child nodes are skipped and produce no result.
                if (itemNode.ChildNodes.Count > 0)
                {
                    Result result = InstanceFactory(className, node);
                    if (result == null)
                    {
                        throw new Exception("ResultColl.Load(): Unknown class '" + className + "'");
                    }
                    result.Load(itemNode, referencePointColl, windRose, pollutionSourceGroupColl);
                    this.Add(result);
                }
            }
            SetChange(false);
        }

        public void Save(XmlNode node)
        {
            XmlNode nodeGeneral = XmlPersistency.SetArrayList(node, nodeKeyGeneral, m_ResultColl);
            String className = String.Empty;
            foreach (Result item in m_ResultColl.Values)
            {
                // Only the first enumerated item's type name is written; the collection stays
                // empty-named when it has no items.
                className = item.GetType().Name;
                break;
            }
            MyXml.SetAttribute(nodeGeneral, attrKeyItemsClass, className);
            SetChange(false);
        }

        #endregion //Load & Save

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumerates the results, not their reference-point keys.
            return m_ResultColl.Values.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Base class for result that mean result type in NOT class
    /// </summary>
    public abstract class ResultWithCM : Result, IXmlPersistency
    {
        private const string nodeKeyGeneral = "ResultWithCM";
        private const string attrKeyAverageConcentration = "averageConcentration";

        /// <summary>
        /// Built up by ReferencePointCalculator.StoreResultsYearly through the setter below.
        /// </summary>
        private double m_AverageConcentration = 0;
        /// <summary>
        /// Holds one concentration per stability-class and wind-speed combination, filled by the
        /// calculator's Store call.
        /// </summary>
        private ConcentrationWithCMColl m_ConcentrationWithCMColl;

        public ResultWithCM(ReferencePoint referencePoint, PollutionSourceGroupColl pollutionSourceGroupColl, bool isComputeQuotientOfPollutionSourceGroup, ConcentrationColl concentrationColl, bool isComputeExceedingTime)
            :
            base(referencePoint, pollutionSourceGroupColl, isComputeQuotientOfPollutionSourceGroup, concentrationColl, isComputeExceedingTime)
        {
            m_ConcentrationWithCMColl = new ConcentrationWithCMColl();
        }
        
        internal ResultWithCM()
        {
        }

        public double AverageConcentration
        {
            get
            {
                return m_AverageConcentration;
            }
            set
            {
                m_AverageConcentration = value;
            }
        }

        public ConcentrationWithCMColl ConcentrationWithCMColl
        {
            get
            {
                return m_ConcentrationWithCMColl;
            }
        }

        #region Object Members

        public override String ToString()
        {
            return String.Format("Avg: {0:0.#####0}; Max: {1:0.#####0}", m_AverageConcentration, m_ConcentrationWithCMColl.GetMaximumConcentration().Concentration);
        }
        #endregion

        #region IComputeResultsDataTable
        public override System.Data.DataTable GetEmptyResultDataTable()
        {
            DataTable dataTable = base.GetEmptyResultDataTable();
            // Adds 13 columns: the average, the overall maximum and eleven class/speed
            // combinations.
            dataTable.Columns.Add(attrKeyAverageConcentration, typeof(Double)).Caption = "Průměrná koncentrace";
            dataTable.Columns.Add("cm_max", typeof(Double)).Caption = "Maximální koncentrace";
            dataTable.Columns.Add("cm_1_1.7", typeof(Double));
            dataTable.Columns.Add("cm_2_1.7", typeof(Double));
            dataTable.Columns.Add("cm_2_5.0", typeof(Double));
            dataTable.Columns.Add("cm_3_1.7", typeof(Double));
            dataTable.Columns.Add("cm_3_5.0", typeof(Double));
            dataTable.Columns.Add("cm_3_11.0", typeof(Double));
            dataTable.Columns.Add("cm_4_1.7", typeof(Double));
            dataTable.Columns.Add("cm_4_5.0", typeof(Double));
            dataTable.Columns.Add("cm_4_11.0", typeof(Double));
            dataTable.Columns.Add("cm_5_1.7", typeof(Double));
            dataTable.Columns.Add("cm_5_5.0", typeof(Double));
            return dataTable;
        }

        public override Object[] GetResultDataArray()
        {
            // Column cm_N_S holds the entry at class index N-1 and speed S, so cm_1_1.7 reads [0,
            // 1.7]; a missing combination is written as 0.
            Object[] resultWithCM = new Object[]
            {
                m_AverageConcentration,
                m_ConcentrationWithCMColl.GetMaximumConcentration().Concentration,
                (m_ConcentrationWithCMColl[0, 1.7]!=null) ? m_ConcentrationWithCMColl[0, 1.7].Concentration : 0,
                (m_ConcentrationWithCMColl[1, 1.7]!=null) ? m_ConcentrationWithCMColl[1, 1.7].Concentration : 0,
                (m_ConcentrationWithCMColl[1, 5.0]!=null) ? m_ConcentrationWithCMColl[1, 5.0].Concentration : 0,
                (m_ConcentrationWithCMColl[2, 1.7]!=null) ? m_ConcentrationWithCMColl[2, 1.7].Concentration : 0,
                (m_ConcentrationWithCMColl[2, 5.0]!=null) ? m_ConcentrationWithCMColl[2, 5.0].Concentration : 0,
                (m_ConcentrationWithCMColl[2, 11.0]!=null) ? m_ConcentrationWithCMColl[2, 11.0].Concentration : 0,
                (m_ConcentrationWithCMColl[3, 1.7]!=null) ? m_ConcentrationWithCMColl[3, 1.7].Concentration : 0,
                (m_ConcentrationWithCMColl[3, 5.0]!=null) ? m_ConcentrationWithCMColl[3, 5.0].Concentration : 0,
                (m_ConcentrationWithCMColl[3, 11.0]!=null) ? m_ConcentrationWithCMColl[3, 11.0].Concentration : 0,
                (m_ConcentrationWithCMColl[4, 1.7]!=null) ? m_ConcentrationWithCMColl[4, 1.7].Concentration : 0,
                (m_ConcentrationWithCMColl[4, 5.0]!=null) ? m_ConcentrationWithCMColl[4, 5.0].Concentration : 0
            };
            // Base values go first so the combined array matches the base columns followed by the
            // ones added here.
            Object[] result = base.GetResultDataArray();
            Object[] results = new Object[result.Length + resultWithCM.Length];
            Array.Copy(result, results, result.Length);
            Array.Copy(resultWithCM, 0, results, result.Length, resultWithCM.Length);
            return results;
        }
        #endregion

        #region IXmlPersistency Members

        public override void Load(XmlNode node, ReferencePointColl referencePointColl, WindRose windRose,
            PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            base.Load(node, referencePointColl, windRose, pollutionSourceGroupColl);
            XmlNode resultWithCMNode = node.SelectSingleNode(nodeKeyGeneral);
            // Without this child element, the average and concentration collection are left as
            // they were.
            if (resultWithCMNode != null)
            {
                m_AverageConcentration = MyXml.GetAttribute(resultWithCMNode, attrKeyAverageConcentration, m_AverageConcentration);
                m_ConcentrationWithCMColl = new ConcentrationWithCMColl();
                m_ConcentrationWithCMColl.Load(resultWithCMNode, windRose);
            }
        }

        public override void Save(XmlNode node)
        {
            base.Save(node);
            XmlDocument doc = node.OwnerDocument;
            // The subclass data goes into its own child element, after the base attributes have
            // been written on node.
            XmlNode resultWithCMNode = doc.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
            m_ConcentrationWithCMColl.Save(resultWithCMNode);
            MyXml.SetAttribute(resultWithCMNode, attrKeyAverageConcentration, m_AverageConcentration);
            node.AppendChild(resultWithCMNode);
        }
        #endregion
    }

    /// <summary>
    /// Represents result that storage maximum concentration.
    /// </summary>
    public class ResultWithMaxConcentration : Result, IXmlPersistency
    {
        private const string nodeKeyGeneral = "ResultWithMax";
        private const string attrKeyAverageConcentration = "averageConcentration";
        private const string attrKeyMaxConcentration = "maxConcentration";
        private const string attrKeyWindVelocity = "windVelocity";
        private const string attrKeyWindDirect = "windDirect";
        private const string attrKeyStabilityClassId = "stabilityClassId";

        /// <summary>
        /// These fields are set by ReferencePointCalculator.StoreResultsMax whenever a new maximum
        /// is found.
        /// </summary>
        private double m_WindVelocity;
        private double m_WindDirect;
        private StabilityClass m_StabilityClass;
        private double m_MaxConcentration;
        private double m_AverageConcentration;

        public ResultWithMaxConcentration(ReferencePoint referencePoint, PollutionSourceGroupColl pollutionSourceGroupColl, bool isComputeQuotientOfPollutionSourceGroup, ConcentrationColl concentrationColl, bool isComputeExceedingTime)
            : base(referencePoint, pollutionSourceGroupColl, isComputeQuotientOfPollutionSourceGroup, concentrationColl, isComputeExceedingTime)
        { }

        internal ResultWithMaxConcentration()
        {
        }

        public override String Name
        {
            get { return "Výsledky maximálních koncentrací"; }
        }


        /// <summary>
        /// Max concentration.
        /// </summary>
        public double MaxConcentration
        {
            get
            {
                return m_MaxConcentration;
            }
            set
            {
                m_MaxConcentration = value;
            }
        }

        /// <summary>
        /// Average concentration at the reference station.
        /// </summary>
        public double AverageConcentration
        {
            get
            {
                return m_AverageConcentration;
            }
            set
            {
                m_AverageConcentration = value;
            }
        }

        /// <summary>
        /// Wind velocity for max concetntration.
        /// </summary>
        public double WindVelocity
        {
            get
            {
                return m_WindVelocity;
            }
            set
            {
                m_WindVelocity = value;
            }
        }

        /// <summary>
        /// Wind direction for max concetntration.
        /// </summary>
        public double WindDirect
        {
            get
            {
                return m_WindDirect;
            }
            set
            {
                m_WindDirect = value;
            }
        }

        /// <summary>
        /// Stability class for max concentration.
        /// </summary>
        public StabilityClass StabilityClass
        {
            get
            {
                return m_StabilityClass;
            }
            set
            {
                m_StabilityClass = value;
            }
        }

        public override string ToString()
        {
            return String.Format("WV: {0} m/s; WD: {1}; SC: {2}; Max: {3:0.#####0}; Avg: {4:0.#####0}", 
                m_WindVelocity, m_WindDirect, m_StabilityClass, m_MaxConcentration, m_AverageConcentration);
        }

        public override DataTable GetEmptyResultDataTable()
        {
            DataTable dataTable = base.GetEmptyResultDataTable();
            dataTable.Columns.Add(attrKeyAverageConcentration, typeof(Double)).Caption = "Průměrná koncentrace";
            dataTable.Columns.Add("maximumConcentration", typeof(Double)).Caption = "Maximální koncentrace";
            // Stability class is shown 1-based; GetResultDataArray writes index + 1.
            dataTable.Columns.Add("stabilityClass", typeof(Int32)).Caption = "Třída stability";
            dataTable.Columns.Add(attrKeyWindVelocity, typeof(Single)).Caption = "Rychlost větru";
            dataTable.Columns.Add("windDirection", typeof(Single)).Caption = "Směr větru";
            return dataTable;
        }

        public override object[] GetResultDataArray()
        {
            Object[] resultWithMaxConcentration = new Object[]
            {
                m_AverageConcentration, 
                m_MaxConcentration,
                (m_StabilityClass == null) ? 0 : m_StabilityClass.StabilityClassIndex + 1, 
                m_WindVelocity,
                m_WindDirect 
            };
            Object[] result = base.GetResultDataArray();
            Object[] results = new Object[result.Length + resultWithMaxConcentration.Length];
            Array.Copy(result, results, result.Length);
            Array.Copy(resultWithMaxConcentration, 0, results, result.Length, resultWithMaxConcentration.Length);
            return results;
        }

        #region IXmlPersistency Members

        public override void Load(XmlNode node, ReferencePointColl referencePointColl, WindRose windRose, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            base.Load(node, referencePointColl, windRose, pollutionSourceGroupColl);
            // All five values are read only when the child element exists.
            XmlNode resultWithMaxNode = node.SelectSingleNode(nodeKeyGeneral);
            if (resultWithMaxNode != null)
            {
                String stabilityClassId = MyXml.GetAttribute(resultWithMaxNode, attrKeyStabilityClassId, String.Empty);
                m_AverageConcentration = MyXml.GetAttribute(resultWithMaxNode, attrKeyAverageConcentration, m_AverageConcentration);
                m_MaxConcentration = MyXml.GetAttribute(resultWithMaxNode, attrKeyMaxConcentration, m_MaxConcentration);
                m_WindVelocity = MyXml.GetAttribute(resultWithMaxNode, attrKeyWindVelocity, m_WindVelocity);
                m_WindDirect = MyXml.GetAttribute(resultWithMaxNode, attrKeyWindDirect, m_WindDirect);
                m_StabilityClass = windRose.StabilityClassColl[stabilityClassId];
            }
        }


        #region IXmlPersistency Members

        /// <summary>
        /// As an explicit interface implementation, this runs only when called through
        /// IXmlPersistency; a call through a Result or ResultWithMaxConcentration reference runs
        /// Result.Save and writes no ResultWithMax element.
        /// </summary>
        void IXmlPersistency.Save(XmlNode node)
        {
            base.Save(node);
            XmlDocument doc = node.OwnerDocument;
            XmlNode resultWithMaxNode = doc.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
            MyXml.SetAttribute(resultWithMaxNode, attrKeyAverageConcentration, m_AverageConcentration);
            MyXml.SetAttribute(resultWithMaxNode, attrKeyMaxConcentration, m_MaxConcentration);
            MyXml.SetAttribute(resultWithMaxNode, attrKeyWindVelocity, m_WindVelocity);
            MyXml.SetAttribute(resultWithMaxNode, attrKeyWindDirect, m_WindDirect);
            // The stability attribute is omitted when no maximum was recorded.
            if (m_StabilityClass != null)
            {
                MyXml.SetAttribute(resultWithMaxNode, attrKeyStabilityClassId, m_StabilityClass.Id);
            }
            node.AppendChild(resultWithMaxNode);
        }
        #endregion

        #endregion
    }
}
