/*
 * Converts between the SQLite ExternalBlobFile row and the Base BlobFile object in both
 * directions. Go builds the object with Obj.ObjFromType from the stored type code and copies the
 * common fields. It then writes the five blob columns into their SystemAtts slots as new DataRecs.
 * GoReverse_External reads those slots back, parsing the strings into int and bool, and leaves a
 * column at its default when its slot has no DataRec.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B;
using Base = Telbevex.Base;

public static class S2B_BlobFile
{
    public static Base.Objects.BlobFile Go(ExternalBlobFile a)
    {
        if (a == null)
            return null;

        // If the type code maps to an Obj subtype other than BlobFile, this cast throws; the null
        // check below only catches a null result from ObjFromType.
        Base.Objects.BlobFile res = (Base.Objects.BlobFile)Base.Objects.Obj.ObjFromType((Base.Objects.ObjTypes)a.A);
        if (res == null)
            return null;

        res.B = a.B;
        res.C = a.C;
        res.D = a.D;
        res.E = a.E;
        res.id = a.id;

        Base.Objects.DataAtt som = res.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.BlobSize];
        // Each DataRec takes its data type from the slot's own C, so the stored value is tagged
        // with the attribute's declared type and not with anything in the row.
        som.DataRec = new() { dt = som.C, v = a.BlobSize };

        som = res.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.BlobTable_id];
        som.DataRec = new() { dt = som.C, v = a.BlobTable_id };

        som = res.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.FileExtension];
        som.DataRec = new() { dt = som.C, v = a.FileExtension };

        som = res.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.IsCompressed];
        som.DataRec = new() { dt = som.C, v = a.IsCompressed };

        som = res.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.OriginalName];
        som.DataRec = new() { dt = som.C, v = a.OriginalName };

        return res;
    }
    public static ExternalBlobFile GoReverse_External(Base.Objects.BlobFile b)
    {
        if (b == null)
            return null;

        ExternalBlobFile a = new();

        a.A = (int)b.A;
        a.B = b.B;
        a.C = b.C;
        a.D = b.D;
        a.E = b.E;
        a.id = b.id;

        Base.Objects.DataAtt som = b.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.BlobSize];
        if (som.DataRec != null)
        {
            // int.Parse throws FormatException when the stored string is not a whole number, for
            // example an empty string.
            a.BlobSize = int.Parse(som.DataRec.vString());
        }

        som = b.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.BlobTable_id];
        if (som.DataRec != null)
        {
            a.BlobTable_id = int.Parse(som.DataRec.vString());
        }

        som = b.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.FileExtension];
        if (som.DataRec != null)
        {
            a.FileExtension = som.DataRec.vString();
        }

        som = b.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.IsCompressed];
        if (som.DataRec != null)
        {
            a.IsCompressed = som.DataRec.vBoolean();
        }

        som = b.SystemAtts[(int)Base.Objects.BlobFile.SysAttIdx.OriginalName];
        if (som.DataRec != null)
        {
            a.OriginalName = som.DataRec.vString();
        }

        return a;
    }
}
