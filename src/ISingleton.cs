public interface ISingleton
{
}
