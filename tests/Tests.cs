/*
 * Checks how the barcode file is split and trimmed. For each listed number, it compares the fields
 * of the newest record from the tracking service with the last matching line of stubs/parcels.txt.
 * It also checks that an unknown number yields empty fields.
 */
using System;
using System.IO;
using System.Linq;
using RussianPostTracking;
using Xunit;

// The tracking stand-in runs on port 8089 (.ci/run starts it).
public class Tests
{
    /// <summary>
    /// Four levels up from the test output directory is where barcode.txt and stubs/parcels.txt are
    /// read from.
    /// </summary>
    private static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../");

    /// <summary>
    /// This order must match the column order of parcels.txt lines, which are compared position by
    /// position.
    /// </summary>
    private static readonly ParsingTracking.DataType[] Fields = { ParsingTracking.DataType.barcode, ParsingTracking.DataType.RegDate, ParsingTracking.DataType.Status, ParsingTracking.DataType.RegPlace };

    [Fact]
    public void BarcodeFileGivesTrimmedNumbersAndEmptyLastItem()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, " RA644000001RU=\nRA644000002RU =\n");
        Interface ri = new Interface();
        Assert.Equal(new[] { "RA644000001RU", "RA644000002RU", "" }, ri.Gets(ri.ReadFilesBarcode(path, '='), Interface.DateType.barcode));
    }

    [Fact]
    public void EachNumberGetsItsNewestRecord()
    {
        Interface ri = new Interface();
        Barcode barcode = ri.ReadFilesBarcode(Root + "barcode.txt", '=');
        string[] lines = File.ReadAllLines(Root + "stubs/parcels.txt");
        // Subtracting one skips the empty item after the final separator.
        int size = ri.Gets(barcode, Interface.DateType.barcode).Length - 1;
        Assert.Equal(2, size);
        for (int i = 0; i < size; ++i)
        {
            TrackData trackdata = ConnectTracking.ConnectToPochta(barcode, i);
            // The trailing ";" keeps one number from matching a longer one, and Last mirrors
            // GetData's choice of the newest record.
            Assert.Equal(lines.Last(line => line.StartsWith(barcode.Items[i] + ";")).Split(';'), Fields.Select(field => ParsingTracking.GetData(trackdata, field)));
        }
    }

    [Fact]
    public void UnknownNumberGivesEmptyFields()
    {
        Barcode barcode = new Barcode();
        barcode.Items = new[] { "RA000000000RU" };
        TrackData trackdata = ConnectTracking.ConnectToPochta(barcode, 0);
        Assert.All(Fields, field => Assert.Equal("", ParsingTracking.GetData(trackdata, field)));
    }
}
