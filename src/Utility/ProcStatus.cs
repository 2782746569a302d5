using System.Data;

namespace Utility
{
    /// <summary>What every data-layer call returns: a status, its tables and a message.</summary>
    public class ProcStatus
    {
        public int status;

        public DataSet dsReturnEntity;

        public string statusmsg;
    }

    public class Connection : GroceryStore.Connection
    {
    }

    public class TellavanError : GroceryStore.TellavanError
    {
    }
}
