/// <summary>
/// Holds a border mesh and a container transform; both setters are private, so other classes can
/// only read these values.
/// </summary>
public class CreateBordersModel
{
	public UnityEngine.Mesh BorderMesh
	{
		get
		{
			return this.m_Mesh;
		}
		private set
		{
			this.m_Mesh = value;
		}
	}

	public UnityEngine.Transform BordersContainer
	{
		get
		{
			return this.m_Container;
		}
		private set
		{
			this.m_Container = value;
		}
	}

	private UnityEngine.Mesh m_Mesh;

	private UnityEngine.Transform m_Container;
}
