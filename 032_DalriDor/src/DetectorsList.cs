/*
 * Holds one integer per detector type in eighteen slots, indexed by the type's GetHashCode value.
 */
namespace DalriDor{
	public class DetectorsList{
	public int this[DetectorType type]{
		get{
			return m_detectors[type.GetHashCode()];
		}
	
		set{
			m_detectors[type.GetHashCode()] = value;
		}
		}
		int [] m_detectors = new int[18];
	}
}
