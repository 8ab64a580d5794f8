/*
 * Holds one shared instance of each of the three simulation engines, created once by the static
 * constructor and exposed as a single list.
 */
namespace GALMEZA.Symos97.Base
{
    public class SimulationEngineColl
    {
        private static System.Collections.ArrayList m_ItemColl;

        private SimulationEngineColl()
        { }

        static SimulationEngineColl()
        {
            m_ItemColl = new System.Collections.ArrayList(5);
            m_ItemColl.Add(new SimulationEngine_YearConcentration());
            m_ItemColl.Add(new SimulationEngine_DayConcentration());
            m_ItemColl.Add(new SimulationEngine_MaxConcentration());
        }

        public static System.Collections.ArrayList EngineColl
        {
            get
            {
                return m_ItemColl;
            }
        }
    }
}
