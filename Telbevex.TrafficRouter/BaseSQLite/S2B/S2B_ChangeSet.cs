/*
 * Turns mobile change-set models into Base business objects. One Go maps a file addition field by
 * field. The other copies a ChangeSetForMobile's header fields and casts NewState to the
 * activity-instance state enum. It then rebuilds the data-change and sign-off lists, leaving each
 * one null when its source list is null.
 */
using Telbevex.Base.Business;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.MobileUser;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B;
using Base = Telbevex.Base;

public static class S2B_ChangeSet
{
    public static FileAddition Go(ChangeSet_FileAddition a)
    {
        // Names differ between the models: BlobSize becomes Length and OriginalName becomes
        // Filename.
        return new FileAddition()
        {
            Length = a.BlobSize,
            Filename = a.OriginalName,
            FileExtension = a.FileExtension,
            BinaryData = a.Contents,
        };
    }
    public static ChangeSet Go(ChangeSetForMobile a)
    {
        if (a == null)
            return null;

        ChangeSet res = new();

        if (res == null)
            return null;

        res.Raising_Desc = a.Raising_Desc;
        res.Raising_Ruleset_id = a.Raising_Ruleset_id;
        res.Raising_Template_id = a.Raising_Template_id;
        res.Raising_SimObj_Manual_Id = a.Raising_SimObj_Manual_Id;
        res.Activity_id = a.Activity_id;
        // The mobile idKey becomes the ChangeSet_id.
        res.ChangeSet_id = a.idKey;
        res.NewState = (Base.Objects.ActivityInstance.State)a.NewState;

        res.User_Comments = a.UserComments;

        // transfer the data value changes
        if (a.DataChanges != null)
        {
            res.DataChanges = new();
            foreach (Tuple<int, string> ba in a.DataChanges)
            {
                // Keeps the source order: the int goes first and the string second.
                res.DataChanges.Add(new(ba.Item1, ba.Item2));
            }
        }

        // transfer the data signoffs
        if (a.DataSignoffs != null)
        {
            res.DataSignoffs = new();
            foreach (Tuple<int, bool> ba in a.DataSignoffs)
            {
                // The tuple order is swapped here: the source holds (int, bool), but the sign-off
                // entry is built with the bool first and the int second.
                res.DataSignoffs.Add(new(ba.Item2, ba.Item1));
            }
        }

        return res;
    }
}
