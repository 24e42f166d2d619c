namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
    }
}
