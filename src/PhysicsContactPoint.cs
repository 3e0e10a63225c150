public class PhysicsContactPoint
{
	// The prop hit, or null when what was hit is no prop.
	public Prop prop;
}
