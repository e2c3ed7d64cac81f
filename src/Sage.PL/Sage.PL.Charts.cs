// Sage.PL.Charts: the data handed to the chart windows and their answers.
using System;
using System.Data;
using System.IO;

namespace Sage.PL.Charts
{
    public class ChartDataEventArgs : EventArgs
    {
        public ChartDataEventArgs(int id)
        {
            ID = id;
        }

        public int ID { get; }
    }

    // The program's answer to a chart window's request for a row's data: the data, or an error.
    public class SaveChartDataResult
    {
        public DataSet Data { get; set; }
        public int Code { get; set; }
        public string ErrorMessage { get; private set; }

        public void SetError(string message, int code)
        {
            ErrorMessage = message;
            Code = code;
        }
    }

    public class AppSessionData
    {
        public AppSessionData(bool isDialog)
        {
            IsDialog = isDialog;
        }

        public bool IsDialog { get; set; }
        public bool WidocznyPrzyciskWykonajDlaZaznaczonych { get; set; }
    }

    public class ChartData
    {
        public ChartData(DataSet data, MemoryStream schema)
        {
            Data = data;
            Schema = schema;
        }

        public DataSet Data { get; }
        public MemoryStream Schema { get; }
    }

    public class ChartListData
    {
        public ChartListData(DataSet data, MemoryStream list)
        {
            Data = data;
            List = list;
        }

        public DataSet Data { get; }
        public MemoryStream List { get; }
    }
}
