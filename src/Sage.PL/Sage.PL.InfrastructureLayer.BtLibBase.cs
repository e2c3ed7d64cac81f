// Sage.PL.InfrastructureLayer.BtLibBase: where the program's Btrieve database is.
namespace Sage.PL.InfrastructureLayer.BtLibBase
{
    public static class ConnectionSupplier
    {
        public static string ConnectionString { get; set; }
    }
}
