/*
 * Declares conversion of native CObject data, under a table name, into a DataSet.
 */
using System.Data;



public unsafe interface IMFCDataToDataSet
{
    DataSet ConvertToDataSet(CObject* data, ATL.CString* tableName);
    void ConvertAndAddToDataSet(CObject* data, ATL.CString* tableName);
    DataSet GetDataSet(int clear);
}
