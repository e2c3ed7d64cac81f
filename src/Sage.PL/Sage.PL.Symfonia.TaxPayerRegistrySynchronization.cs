// Sage.PL.Symfonia.TaxPayerRegistrySynchronization: the taxpayer white list's table in the program's database.
using System.IO;
using System.Linq;
using Sage.PL.InfrastructureLayer.BtLibBase;

namespace Sage.PL.Symfonia.TaxPayerRegistrySynchronization
{
    public class Container
    {
        private const string TableName = "TaxPayerRegistry", TableFile = "TAXPAYER.BTR";

        public static Container Instance { get; } = new Container();

        // The table's definition in the database's data dictionary (FILE.DDF, FIELD.DDF, INDEX.DDF); other tables' stay.
        public void PrepareDDFs()
        {
            // The connection string serves as the folder for the dictionary and table files.
            string folder = ConnectionSupplier.ConnectionString;
            Define(Path.Combine(folder, "FILE.DDF"), TableName + ";" + TableFile + "\n");
            // Field sizes add to 46 bytes: 4+10+26+2+4.
            Define(Path.Combine(folder, "FIELD.DDF"), TableName + ";Id;int;4\n" + TableName + ";Nip;char;10\n"
                + TableName + ";AccountNumber;char;26\n" + TableName + ";Status;int;2\n" + TableName + ";CheckDate;date;4\n");
            Define(Path.Combine(folder, "INDEX.DDF"), TableName + ";0;Id\n" + TableName + ";1;Nip,AccountNumber\n");
        }

        // A dictionary file with this table's lines replaced by the given ones.
        private static void Define(string path, string lines)
        {
            // This table's old lines are dropped first, so repeated calls never duplicate them; a
            // missing file starts empty.
            string others = File.Exists(path) ? string.Concat(File.ReadAllLines(path).Where(l => !l.StartsWith(TableName + ";")).Select(l => l + "\n")) : "";
            File.WriteAllText(path, others + lines);
        }

        // The table's file, empty, when it is not there yet.
        public void InstallTable()
        {
            string path = Path.Combine(ConnectionSupplier.ConnectionString, TableFile);
            // An existing file is kept, records included.
            if (!File.Exists(path))
                File.WriteAllBytes(path, new byte[0]);
        }
    }
}
