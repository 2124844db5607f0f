/*
 * Represents chains of objects linked by parent-child relations, one to five levels deep, as a
 * class chain where each level adds one relation and one object. Static methods build SQL text
 * that joins tblObj to tblRel on idP and idC to fetch such chains, one chain per row. Each column
 * gets an alias with its level prefix, such as o2id or r3Seq. ClientAssetProject and
 * ClientAssetProjectTeamUser specialise the three- and five-level tiers: they add typed accessors
 * and queries filtered by relation type (rtA) or object type (a). Plain holders for email settings
 * follow, then a wrapper that fills an external object's location and type strings from its
 * relationship tree nodes.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.CompositeObjects
{
    #region Tier

    #region Tier Base Classes
    /// <summary>
    /// Single level of a root relation and object
    /// </summary>
    public class Tier1
    {
        /// <summary>
        /// Flag for child items
        /// </summary>
        public bool hasChildren { get; set; }
        /// <summary>
        /// Root relation
        /// </summary>
        public Rel.Rel rel0 { get; set; }
        /// <summary>
        /// First object
        /// </summary>
        public Obj o1 { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // o1 is the only object at this level, so a missing o1 returns the placeholder
            // "invalid" instead of throwing on o1.D.
            if (o1 == null)
                return "invalid";

            return o1.D;
        }
    }

    /// <summary>
    /// Two levels of relations and objects
    /// </summary>
    public class Tier2 : Tier1
    {
        /// <summary>
        /// Relation from o1 to o2
        /// </summary>
        public Rel.Rel rel1 { get; set; }
        /// <summary>
        /// Second object
        /// </summary>
        public Obj o2 { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Every level checks each object it prints, so a partly filled tier returns "invalid"
            // rather than half a label.
            if (o1 == null || o2 == null)
                return "invalid";

            // Example: objects whose D values are "Acme" and "Pump" give "Acme - Pump".
            return o1.D + " - " + o2.D;
        }
    }

    /// <summary>
    /// Three levels of relations and objects
    /// </summary>
    public class Tier3 : Tier2
    {
        /// <summary>
        /// Relation from o2 to o3
        /// </summary>
        public Rel.Rel rel2 { get; set; }
        /// <summary>
        /// Third object
        /// </summary>
        public Obj o3 { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            if (o1 == null || o2 == null || o3 == null)
                return "invalid";

            return o1.D + " - " + o2.D + " - " + o3.D;
        }
    }

    /// <summary>
    /// Four levels of relations and objects
    /// </summary>
    public class Tier4 : Tier3
    {
        /// <summary>
        /// Relation from o3 to o4
        /// </summary>
        public Rel.Rel rel3 { get; set; }
        /// <summary>
        /// Fourth object
        /// </summary>
        public Obj o4 { get; set; }

        /// <summary>
        /// Return Sql for four levels of objects
        /// </summary>
        /// <returns>Query</returns>
        public static string Sql()
        {
            // The query walks downward: r1.idP is o1 and r1.idC is o2, and the same pattern
            // repeats twice more, giving one row per four-object path. Inner joins drop shorter
            // paths. There is no relation-type filter, no where clause and no r0 column, so
            // callers add their own conditions. The level prefixes in the aliases keep the
            // repeated tblObj and tblRel columns apart within one row.
            var query = @"select 
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e], 
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e],
r3.id [r3id], r3.idP [r3idP], r3.idC [r3idC], r3.rtA [r3rtA], r3.rtB [r3rtB], r3.rtC [r3rtC], r3.Seq [r3Seq],
o4.id [o4id], o4.a [o4a], o4.b [o4b], o4.c [o4c], o4.d [o4d], o4.e [o4e]
from 
tblObj o1
inner join tblRel r1 on o1.id = r1.idP  
inner join tblObj o2 on o2.id = r1.idC  
inner join tblRel r2 on o2.id = r2.idP  
inner join tblObj o3 on o3.id = r2.idC  
inner join tblRel r3 on o3.id = r3.idP  
inner join tblObj o4 on o4.id = r3.idC ";
            return query;
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // All four objects are checked before any D is read, the same rule as the lower
            // levels.
            if (o1 == null || o2 == null || o3 == null || o4 == null)
                return "invalid";

            return o1.D + " - " + o2.D + " - " + o3.D + " - " + o4.D;
        }
    }

    /// <summary>
    /// Five levels of relations and objects
    /// </summary>
    public class Tier5 : Tier4
    {
        /// <summary>
        /// Relation from o4 to o5
        /// </summary>
        public Rel.Rel rel4 { get; set; }
        /// <summary>
        /// Fifth object
        /// </summary>
        public Obj o5 { get; set; }

        /// <summary>
        /// Return Sql for five levels of objects
        /// </summary>
        /// <returns>Query</returns>
        public static new string Sql()
        {
            // Declared with new, so it hides Tier4.Sql. A static call binds to the class named in
            // the call, so Tier5.Sql() returns five levels and Tier4.Sql() still returns four. The
            // text ends after the last join, so a where clause can be appended directly.
            var query = @"select 
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e], 
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e],
r3.id [r3id], r3.idP [r3idP], r3.idC [r3idC], r3.rtA [r3rtA], r3.rtB [r3rtB], r3.rtC [r3rtC], r3.Seq [r3Seq],
o4.id [o4id], o4.a [o4a], o4.b [o4b], o4.c [o4c], o4.d [o4d], o4.e [o4e],
r4.id [r4id], r4.idP [r4idP], r4.idC [r4idC], r4.rtA [r4rtA], r4.rtB [r4rtB], r4.rtC [r4rtC], r4.Seq [r4Seq],
o5.id [o5id], o5.a [o5a], o5.b [o5b], o5.c [o5c], o5.d [o5d], o5.e [o5e]
from 
tblObj o1
inner join tblRel r1 on o1.id = r1.idP  
inner join tblObj o2 on o2.id = r1.idC  
inner join tblRel r2 on o2.id = r2.idP  
inner join tblObj o3 on o3.id = r2.idC  
inner join tblRel r3 on o3.id = r3.idP  
inner join tblObj o4 on o4.id = r3.idC 
inner join tblRel r4 on o4.id = r4.idP  
inner join tblObj o5 on o5.id = r4.idC 
";
            return query;
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            if (o1 == null || o2 == null || o3 == null || o4 == null || o5 == null)
                return "invalid";

            return o1.D + " - " + o2.D + " - " + o3.D + " - " + o4.D + " - " + o5.D;
        }
    }
    #endregion

    #region Client Asset Project
    /// <summary>
    /// A three-level tier that can hold its chain in either direction. SQL_ForRoot and SQL_ForTeam
    /// put the client at o1 and the project at o3. SQL_ForUser reverses this, with the project at
    /// o1 and the client at o3. The client and project accessors therefore test both ends.
    /// </summary>
    public class ClientAssetProject : Tier3
    {
        /// <summary>
        /// Return client if it is assigned as o1 or o3, otherwise null
        /// </summary>
        public Client client
        {
            get
            {
                // The test uses the runtime type of the object, o1 first and then o3. For a
                // SQL_ForUser row this finds the client at o3.
                if (o1 is Client) return (Client)o1;
                if (o3 is Client) return (Client)o3;
                return null;
            }
        }
        /// <summary>
        /// Return asset assigned as o2
        /// </summary>
        public Asset asset
        {
            get
            {
                // The asset sits at o2 in both orientations, so no search is needed. A null o2
                // gives null, and an o2 of another type throws InvalidCastException.
                return (Asset)o2;
            }
        }
        /// <summary>
        /// Return project if it is assigned as o3 or o1, otherwise null
        /// </summary>
        public Project project
        {
            get
            {
                // This mirrors the client accessor in reverse order, checking o3 first and then
                // o1.
                if (o3 is Project) return (Project)o3;
                if (o1 is Project) return (Project)o1;
                return null;
            }
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public ClientAssetProject()
        {
        }
        /// <summary>
        /// Constructor from client, asset and project
        /// </summary>
        public ClientAssetProject(Client c, Asset a, Project p)
        {
            // The constructor always stores the chain client-first, matching the column layout of
            // SQL_ForRoot and SQL_ForTeam.
            o1 = c;
            o2 = a;
            o3 = p;
        }
        /// <summary>
        /// IsEqualTo - Check value against this instance
        /// </summary>
        public bool IsEqualTo(ClientAssetProject value)
        {
            // Returns false when the other instance, or any of its three parts, cannot be
            // resolved.
            if (value == null) return false;
            if (value.client == null) return false;
            if (value.asset == null) return false;
            if (value.project == null) return false;

            // Only ids are compared, through the type-resolving accessors. A SQL_ForUser row with
            // the client at o3 therefore equals a constructor-built instance that has the same
            // three ids.
            if (value.client.id != client.id) return false;
            if (value.asset.id != asset.id) return false;
            if (value.project.id != project.id) return false;
            return true;
        }
        /// <summary>
        /// Generate Sql that will return a set of root level client (o1) asset (o2) project (o3) items from the root tree
        /// </summary>
        /// <returns></returns>
        public static string SQL_ForRoot()
        {
            // Starts from an r0 relation of type Root_Client whose child is the client o1. It then
            // follows Client_Asset down to o2 and Asset_Project down to o3. Enum values are placed
            // into the text as integers, and rows are sorted by the client, asset and project
            // descriptions.
            string query =
            @"
select 
r0.id [r0id], r0.idP [r0idP], r0.idC [r0idC], r0.rtA [r0rtA], r0.rtB [r0rtB], r0.rtC [r0rtC], r0.Seq [r0Seq],
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e],
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e] 
from 
tblRel r0 
inner join tblObj o1 on o1.id = r0.idC 
inner join tblRel r1 on o1.id = r1.idP 
inner join tblObj o2 on o2.id = r1.idC 
inner join tblRel r2 on o2.id = r2.idP 
inner join tblObj o3 on o3.id = r2.idC 
where
r0.rtA = " + (int)Rel.RelTypes.Root_Client + @" and
r1.rtA = " + (int)Rel.RelTypes.Client_Asset + @" and
r2.rtA = " + (int)Rel.RelTypes.Asset_Project + @" 
order by o1.d, o2.d, o3.d";
            return query;
        }
        /// <summary>
        /// Return query for Client asset project 
        /// </summary>
        /// <param name="team_id">Team id to select</param>
        /// <returns>Query</returns>
        public static string SQL_ForTeam(int team_id)
        {
            // The joins climb from the team. r0 is a Project_Team relation whose idC is team_id,
            // and its parent is the project o3. The Asset_Project relation with o3 as child gives
            // the asset o2, and the Client_Asset relation with o2 as child gives the client o1.
            // The columns thus keep SQL_ForRoot's client-first layout. team_id goes into the text
            // as its decimal digits.
            string query =
            @"
select 
r0.id [r0id], r0.idP [r0idP], r0.idC [r0idC], r0.rtA [r0rtA], r0.rtB [r0rtB], r0.rtC [r0rtC], r0.Seq [r0Seq],
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e],
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e] 
from 
tblRel r0 
inner join tblObj o3 on o3.id = r0.idP 
inner join tblRel r2 on o3.id = r2.idC 
inner join tblObj o2 on o2.id = r2.idP
inner join tblRel r1 on o2.id = r1.idC 
inner join tblObj o1 on o1.id = r1.idP 
where
r0.rtA = " + (int)Rel.RelTypes.Project_Team + @" and 
r1.rtA = " + (int)Rel.RelTypes.Client_Asset + @" and 
r2.rtA = " + (int)Rel.RelTypes.Asset_Project + @" and 
r0.idC = " + team_id + @" 
order by o1.d, o2.d, o3.d";
            return query;
        }
        /// <summary>
        /// Return query for Client Asset Project for user
        /// </summary>
        /// <param name="user_id">user id to select</param>
        /// <param name="proj_ids">Projects ids to select</param>
        /// <returns>Query</returns>
        public static string SQL_ForUser(int user_id, List<int> proj_ids)
        {
            // Starts from a Project_User relation whose child is user_id and whose parent project
            // is one of proj_ids; for example, [3, 7] becomes "in (3,7)". The project becomes o1,
            // the asset above it via Asset_Project becomes o2, and the client above that via
            // Client_Asset becomes o3. Sorting by o3.d, o2.d, o1.d still orders rows by client,
            // asset and project.
            string query =
            @"
select 
r0.id [r0id], r0.idP [r0idP], r0.idC [r0idC], r0.rtA [r0rtA], r0.rtB [r0rtB], r0.rtC [r0rtC], r0.Seq [r0Seq],
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e],
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e] 
from 
tblRel r0 
inner join tblObj o1 on o1.id = r0.idP 
inner join tblRel r1 on o1.id = r1.idC 
inner join tblObj o2 on o2.id = r1.idP 
inner join tblRel r2 on o2.id = r2.idC 
inner join tblObj o3 on o3.id = r2.idP 
where
r0.rtA = " + (int)Rel.RelTypes.Project_User + @" and 
r1.rtA = " + (int)Rel.RelTypes.Asset_Project + @" and 
r2.rtA = " + (int)Rel.RelTypes.Client_Asset + @" and 
r0.idP in (" + string.Join(",", proj_ids) + @") and 
r0.idC = " + user_id + @" 
order by o3.d, o2.d, o1.d";
            return query;
        }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // The raw slots are checked first. The label is then built through the accessors, so
            // it reads client, asset, project whichever way the row is oriented.
            if (o1 == null || o2 == null || o3 == null)
                return "invalid";

            return client.D + " - " + asset.D + " - " + project.D;
        }
    }
    #endregion

    #region Client Asset Project Team User
    /// <summary>
    /// A five-level tier in a fixed downward order: client, asset, project, team, user, with each
    /// relation cast to its specific relation class.
    /// </summary>
    public class ClientAssetProjectTeamUser : Tier5
    {
        /// <summary>
        /// The casts are unchecked, so an object of another runtime type throws
        /// InvalidCastException when read. Sql_ApprovedTeamsForUser filters each level's a column
        /// by the matching ObjTypes value.
        /// </summary>
        public Client client { get { return (Client)o1; } }
        public Asset asset { get { return (Asset)o2; } }
        public Project project { get { return (Project)o3; } }
        public Team team { get { return (Team)o4; } }
        public User user { get { return (User)o5; } }
        /// <summary>
        /// rel4 is read as Rel_Parent_User, while the query joins it with relation type Team_User.
        /// </summary>
        public Rel_Client_Asset client_asset { get { return (Rel_Client_Asset)rel1; } }
        public Rel_Asset_Project asset_project { get { return (Rel_Asset_Project)rel2; } }
        public Rel_Project_Team project_team { get { return (Rel_Project_Team)rel3; } }
        public Rel_Parent_User team_user { get { return (Rel_Parent_User)rel4; } }

        /// <summary>
        /// Return Sql for Client Asset Project Team User
        /// </summary>
        /// <returns>Query</returns>
        public static string Sql()
        {
            // Hides Tier5.Sql. Each join also matches its relation type, so only
            // client-asset-project-team-user paths are returned. The text ends without a where
            // clause, and Sql_ApprovedTeamsForUser appends one.
            var query = @"select 
o1.id [o1id], o1.a [o1a], o1.b [o1b], o1.c [o1c], o1.d [o1d], o1.e [o1e], 
r1.id [r1id], r1.idP [r1idP], r1.idC [r1idC], r1.rtA [r1rtA], r1.rtB [r1rtB], r1.rtC [r1rtC], r1.Seq [r1Seq], 
o2.id [o2id], o2.a [o2a], o2.b [o2b], o2.c [o2c], o2.d [o2d], o2.e [o2e], 
r2.id [r2id], r2.idP [r2idP], r2.idC [r2idC], r2.rtA [r2rtA], r2.rtB [r2rtB], r2.rtC [r2rtC], r2.Seq [r2Seq],
o3.id [o3id], o3.a [o3a], o3.b [o3b], o3.c [o3c], o3.d [o3d], o3.e [o3e],
r3.id [r3id], r3.idP [r3idP], r3.idC [r3idC], r3.rtA [r3rtA], r3.rtB [r3rtB], r3.rtC [r3rtC], r3.Seq [r3Seq],
o4.id [o4id], o4.a [o4a], o4.b [o4b], o4.c [o4c], o4.d [o4d], o4.e [o4e],
r4.id [r4id], r4.idP [r4idP], r4.idC [r4idC], r4.rtA [r4rtA], r4.rtB [r4rtB], r4.rtC [r4rtC], r4.Seq [r4Seq],
o5.id [o5id], o5.a [o5a], o5.b [o5b], o5.c [o5c], o5.d [o5d], o5.e [o5e]
from 
tblObj o1
inner join tblRel r1 on o1.id = r1.idP and r1.rtA = " + (int)Rel.RelTypes.Client_Asset + @" 
inner join tblObj o2 on o2.id = r1.idC  
inner join tblRel r2 on o2.id = r2.idP and r2.rtA = " + (int)Rel.RelTypes.Asset_Project + @"   
inner join tblObj o3 on o3.id = r2.idC  
inner join tblRel r3 on o3.id = r3.idP and r3.rtA = " + (int)Rel.RelTypes.Project_Team + @"   
inner join tblObj o4 on o4.id = r3.idC 
inner join tblRel r4 on o4.id = r4.idP and r4.rtA = " + (int)Rel.RelTypes.Team_User + @"   
inner join tblObj o5 on o5.id = r4.idC  
";
            return query;
        }
        /// <summary>
        /// Conver to ClientAssetPRoject
        /// </summary>
        public ClientAssetProject ToCAP()
        {
            // Copies only the client, asset and project references into a new client-first
            // ClientAssetProject. The team, the user and all relations are dropped.
            return new ClientAssetProject(this.client, this.asset, this.project);
        }
        /// <summary>
        /// Returns an sql query for approved teams and users
        /// </summary>
        /// <param name="user_id">user id</param>
        /// <param name="onlyApproved">flag for approved selection or not</param>
        /// <returns>string query</returns>
        public static string Sql_ApprovedTeamsForUser(int user_id, bool onlyApproved)
        {
            // The where clause can be appended here because Sql() ends after its last join.
            var query = Sql();
            // Example: a user_id of 42 ends the clause with "and r4.idC = 42", which keeps only
            // the chains ending at that user.
            query += @" where "
                + " o1.a = " + (int)ObjTypes.Client
                + " and o2.a = " + (int)ObjTypes.Asset
                + " and o3.a = " + (int)ObjTypes.Project
                + " and o4.a = " + (int)ObjTypes.Team
                + " and o5.a = " + (int)ObjTypes.User
                + " and r4.idC = " + user_id;
            // With onlyApproved set, a team-user relation must have a non-negative rtC and an rtB
            // equal to the Approved status. Without it, every status is returned.
            if (onlyApproved)
            {
                query += @" and r4.rtC >= 0";
                query += @" and r4.rtB = " + (int)Rel.Rel_Parent_User.enStatus.Approved;
            }
            return query;
        }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // The null-conditional calls let missing parts show as empty segments rather than
            // throwing. The label always ends with a trailing " - ".
            return $@"{client?.ToString()} - {asset?.ToString()} - {project?.ToString()} - {team?.ToString()} - {user?.ToString()} - ";
        }
        /// <summary>
        /// Compare class
        /// </summary>

        public class Comparer : IEqualityComparer<ClientAssetProjectTeamUser>
        {
            /// <summary>
            /// Equals compare
            /// </summary>
            public bool Equals(ClientAssetProjectTeamUser x, ClientAssetProjectTeamUser y)
            {
                // Equality uses only the client, asset and project ids. Rows that differ only by
                // team or user therefore count as duplicates, for example when passed to Distinct.
                return ((x.client.id == y.client.id) && (x.asset.id == y.asset.id) && (x.project.id == y.project.id));
            }

            /// <summary>
            /// Hash compare
            /// </summary>
            public int GetHashCode(ClientAssetProjectTeamUser obj)
            {
                // The hash combines the same three ids as Equals, so equal items always get equal
                // hashes. Example: id hashes 1, 2 and 3 give 17*23+1=392, then 392*23+2=9018, then
                // 9018*23+3=207417. Overflow wraps in the default unchecked context.
                int hash = 17;
                hash = (hash * 23) + obj.client.id.GetHashCode();
                hash = (hash * 23) + obj.asset.id.GetHashCode();
                hash = (hash * 23) + obj.project.id.GetHashCode();
                return hash;
            }
        }
    }
    #endregion

    #endregion

    #region other classes

    #region Parent Email Settings
    /// <summary>
    /// Parent Email Settings class
    /// </summary>
    public class ParentEmailSettings
    {
        /// <summary>
        /// Footer DataRec to use from the available Parent Email Templates
        /// </summary>
        public DataRec Footer { get; set; }
        /// <summary>
        /// List of DataAtt to use in the email from the available Parent Email Templates
        /// </summary>
        public List<DataAtt> IncludeAttributes { get; set; }
        /// <summary>
        /// List of Parent Email Subscriber Rows
        /// </summary>
        public List<ParentEmailSubscriberRow> Subscriptions { get; set; }
    }
    /// <summary>
    /// Parent Email Subscriber Row class
    /// </summary>
    public class ParentEmailSubscriberRow
    {
        /// <summary>
        /// Telbevex User
        /// </summary>
        public User telbevexUser { get; set; }
        /// <summary>
        /// Ae User
        /// </summary>
        public User aeUser { get; set; }
        /// <summary>
        /// Alert Type
        /// </summary>
        public Rel_Email_Parent_User.enAlertType alertType { get; set; }
        /// <summary>
        /// Rel_Email_Parent_User
        /// </summary>
        public Rel_Email_Parent_User email_parent_user { get; set; }
    }
    #endregion

    #region Sim Object Wrapper
    /// <summary>
    /// Sim Object Wrapper class
    /// </summary>
    public class SimObjectWrapper
    {
        /// <summary>
        /// XObj
        /// </summary>
        public External.XObj Obj { get; set; } = null;
        /// <summary>
        /// List of ConnPnts
        /// </summary>
        public List<External.XObj> ConnPnts { get; set; } = null;
        /// <summary>
        /// List of RefFiles
        /// </summary>
        public List<External.XObj> RefFiles { get; set; } = null;
        /// <summary>
        /// HighLevel XHighLevelConn
        /// </summary>
        public List<External.XHighLevelConn> Block { get; set; } = null;
        /// <summary>
        /// LowLevel Wiring Connection
        /// </summary>
        public List<External.XLowLevelConn> Wiring { get; set; } = null;
        /// <summary>
        /// GeoCoords string
        /// </summary>
        public string GeoCoords { get; set; } = null;
        /// <summary>
        /// Sim Relationships
        /// </summary>
        public Objects.Sim.Relationships Relationships { get; set; } = null;

        /// <summary>
        /// Update location type strings from Relationships.TreeNodes and Relationships.ChildNodes
        /// </summary>
        public void UpdateLocationTypeStrings(DbConnInfo.Category DataSourceCategory)
        {
            // Returns early without touching either string if the object or its tree is missing.
            // Otherwise both strings are reset, so old values cannot survive and "" means "not
            // found yet" in the v13 checks.
            if (Obj == null || Relationships == null || Relationships.TreeNodes == null) return;
            Obj.LocationString = "";
            Obj.TypeString = "";

            // For any other category, both strings stay empty and the trailing trim below changes
            // nothing.
            switch (DataSourceCategory)
            {
                case DbConnInfo.Category.DAD_v13:
                    {
                        // Nodes are visited in list order. The first matching node with children
                        // fills each string, and later matches are skipped by the empty checks.
                        // The path is read from the node's first child for this object's id.
                        foreach (var node in Relationships.TreeNodes)
                        {
                            // Skipping nodes without children keeps ChildNodes[0] below from
                            // failing.
                            if (node.ChildNodes == null || node.ChildNodes.Count.Equals(0)) continue;
                            if (Obj.LocationString == "")
                            {
                                // Example: if a "Documents" node with children comes before a
                                // "Location" node, the fallback below fills LocationString first.
                                // When the Location node is reached, the empty check has already
                                // failed, so it is ignored.
                                if (node.D == "Location" || node.D == "Component Location")
                                {
                                    Obj.LocationString = node.ChildNodes[0].GetHierarchyOfFirstChildNodes_v13(Obj.id);
                                    continue;
                                }
                            }

                            if (Obj.TypeString == "")
                            {
                                if (node.D == "Type" || node.D == "Component Type" || node.D == "Connector Type")
                                {
                                    Obj.TypeString = node.ChildNodes[0].GetHierarchyOfFirstChildNodes_v13(Obj.id);
                                    continue;
                                }
                            }

                            // Fallback for location only. It is reached by nodes that did not
                            // match, or were blocked, in the checks above.
                            if (Obj.LocationString == "")
                            {
                                if (node.D == "Documents" || node.D == "Work")
                                {
                                    Obj.LocationString = node.ChildNodes[0].GetHierarchyOfFirstChildNodes_v13(Obj.id);
                                }
                            }
                        }
                        break;
                    }
                case DbConnInfo.Category.DAD_v14:
                    {
                        // Unlike v13, nodes are neither checked for children nor guarded by empty
                        // checks. A later match overwrites an earlier one, so the last "Key View"
                        // or "Documents" node sets the location. Each path is built from the node
                        // together with the whole TreeNodes list.
                        foreach (var node in Relationships.TreeNodes)
                        {
                            if (node.D == "Key View")
                            {
                                Obj.LocationString = node.GetHierarchyOfFirstChildNodes_v14(Relationships.TreeNodes);
                                continue;
                            }

                            if (node.D == "Component Type" || node.D == "Connector Type")
                            {
                                Obj.TypeString = node.GetHierarchyOfFirstChildNodes_v14(Relationships.TreeNodes);
                                continue;
                            }

                            if (node.D == "Documents")
                            {
                                Obj.LocationString = node.GetHierarchyOfFirstChildNodes_v14(Relationships.TreeNodes);
                            }
                        }
                        break;
                    }
            }

            // The suffix is a backslash, a space and the object's description. When a path ends
            // with it, that suffix and one more character before it are cut off. Example: with D
            // "P1", "Site \ Room \ P1" has length 16 and the suffix length 4, so Substring(0, 11)
            // gives "Site \ Room".
            var removeCheck = "\\ " + Obj.D;

            if (Obj.LocationString.EndsWith(removeCheck))
            {
                Obj.LocationString = Obj.LocationString.Substring(0, Obj.LocationString.Length - removeCheck.Length - 1);
            }

            // The same suffix trim is applied to the type path.
            if (Obj.TypeString.EndsWith(removeCheck))
            {
                Obj.TypeString = Obj.TypeString.Substring(0, Obj.TypeString.Length - removeCheck.Length - 1);
            }
        }
    }
    #endregion

    #endregion
}
