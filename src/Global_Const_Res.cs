/*
 * Holds the data types named by the message catalogue rows. A row whose UpdateData names a
 * JENRInfo member names, in FieldInDataType, a field of its class with that same type.
 * EveryCatalogueNameResolves checks each pair by reflection, so renaming or retyping a field here
 * breaks that check. Classes with no fields can only back rows that name neither.
 */
using System;

namespace ModelInsideData.Global_Const_Res
{
    // Data types of the catalogue rows in TransHdrBody.AppCode. Where a row names a
    // FieldInDataType, its class holds that field, typed as the JENRInfo member of the row's
    // UpdateData.

    public class DynamicMishudarMasof { }

    public class ParamSolekManpik
    {
        /// <summary>
        /// Paired with JENRInfo.ParmUpd by the IsraeliCards row, which names ParmUpd and
        /// parm_upd_date.
        /// </summary>
        public DateTime parm_upd_date;
    }

    public class ParammSolekCartTayar
    {
        public DateTime parm_tourist_date;
    }

    public class ParammClalim
    {
        public DateTime parm_term_date;
    }

    public class TkefimIsra_6_1
    {
        public DateTime tkefim_isra_date;
    }

    public class TkefimCal_6_2
    {
        public DateTime tkefim_cal_date;
    }

    public class TkefimFuture_6_3
    {
        /// <summary>
        /// Unlike the other fields this is an array; a row naming it passes the type check only
        /// against JENRInfo.repeatTkefimManpik, that class's one TkefimManpik[] member.
        /// </summary>
        public TkefimManpik[] tkefim_future_manpik_date;
    }

    public class MuadonIsracart
    {
        public DateTime moadon_isra_date;
    }

    public class MoadonLeumiCard
    {
        public DateTime moadon_leumi_date;
    }

    public class MesparMoadonCal
    {
        public DateTime moadon_cal_date;
    }

    public class TecrotCartPL
    {
        public DateTime floor_PL_date;
    }

    public class TecrotShitaZero
    {
        public DateTime floor_nonPL0_date;
    }

    public class TecrotShitaOne
    {
        public DateTime floor_nonPL1_date;
    }

    public class TekrotCartTayar
    {
        public DateTime floor_tourist_date;
    }

    public class Vector1
    {
        public int isra_vec1_gen;
    }

    public class Vector4 { }

    public class Vector6
    {
        public int general_vec_gen;
    }

    public class Vector_5_11
    {
        public int cal_vec_gen;
    }

    public class Vector_5_31
    {
        public int leumi_vec_gen;
    }

    public class Vector_5_41
    {
        public int future_manpik_vec_gen;
    }

    public class Vector_5_90
    {
        public int vec90_upd_gen;
    }

    /// <summary>
    /// A row using one of these empty classes must leave UpdateData empty, since the reflection
    /// check would find no field to compare.
    /// </summary>
    public class Vector_5_12 { }
    public class Vector_5_15 { }
    public class Vector_5_18 { }
    public class Vector_5_34 { }
    public class Vector_5_44 { }
    public class Vector_5_64 { }
    public class Vector_5_80 { }
    public class Vector_5_81 { }
    public class Vector_5_82 { }
    public class Vector_5_83 { }
    public class Vector_5_91 { }
    public class Vector_5_92 { }
    public class Vector_5_93 { }

    public class Download_1802 { }
}
