/*
 * Handles anamnesis types in the "AnamnesiTipologie" store, keyed by the string CODANAMNESI rather
 * than by a number, and builds lookup tables over them. CaricaTipologieAnamnesi reads every type
 * once, groups the types by section and adds empty entries for sections that have none.
 * CaricaTipologieAnamnesiCod then flattens that grouping into a map by code. Writes and Parse
 * follow the same positional DbParameter pattern as the other DM classes, and the constructor puts
 * the newest instance into the static DM field.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ValbeFen.Data
{
    public class DMAnamnesiTipologiaLocal : DM<Entita.AnamnesiTipologia>
    {
        public static DMAnamnesiTipologiaLocal DM;
        public DMAnamnesiTipologiaLocal() : base("AnamnesiTipologie")
        {
            DM = this;
        }

        /// <summary>
        /// Single lookup by code, which is the key for this table.
        /// </summary>
        public Entita.AnamnesiTipologia Leggi1(string CODANAMNESI)
        {
            DbParameter p1 = newParameter("CODANAMNESI", DbType.String);
            p1.Value = CODANAMNESI;

            return ExecuteSelect1(new DbParameter[]
            {
                p1
            });
        }
        public List<Entita.AnamnesiTipologia> LeggiTutto()
        {
            return ExecuteSelect(new DbParameter[] { });
        }

        /// <summary>
        /// Groups types by IDSEZIONE in the order LeggiTutto returns them, then adds an empty list
        /// for each section in TutteSezioni that has none, so indexing by any listed section never
        /// misses. Example: types A(1), B(1) and C(2) with sections 1, 2 and 3 give {1:[A,B],
        /// 2:[C], 3:[]}. A type whose section is not in TutteSezioni still keeps its own key.
        /// </summary>
        public Dictionary<int, List<Entita.AnamnesiTipologia>> CaricaTipologieAnamnesi(List<Entita.AnamnesiSezione> TutteSezioni)
        {
            List<Entita.AnamnesiTipologia> TutteTipoAnamnesi = LeggiTutto();
            Dictionary<int, List<Entita.AnamnesiTipologia>> DicTipAnam = new Dictionary<int, List<Entita.AnamnesiTipologia>>();
            foreach (Entita.AnamnesiTipologia o in TutteTipoAnamnesi)
            {
                List<Entita.AnamnesiTipologia> Lista;
                // The first time a section appears, its list is created and stored; later types
                // with that section are appended to the same list object.
                if (DicTipAnam.ContainsKey(o.IDSEZIONE) == false)
                {
                    Lista = new List<Entita.AnamnesiTipologia>();
                    DicTipAnam.Add(o.IDSEZIONE, Lista);
                }
                else
                {
                    Lista = DicTipAnam[o.IDSEZIONE];
                }
                Lista.Add(o);
            }

            // riempio le sezioni senza dei dati vuoti
            foreach (Entita.AnamnesiSezione o in TutteSezioni)
            {
                // The ContainsKey check also keeps a section that appears twice in TutteSezioni
                // from making Add throw.
                if (DicTipAnam.ContainsKey(o.IDSEZIONE) == false)
                {
                    DicTipAnam.Add(o.IDSEZIONE, new List<Entita.AnamnesiTipologia>());
                }
            }
            return DicTipAnam;
        }

        /// <summary>
        /// Flattens the grouped lists into one map by CODANAMNESI. When two types share a code, the
        /// one enumerated first stays and later ones are dropped. A null code makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        public Dictionary<string, Entita.AnamnesiTipologia> CaricaTipologieAnamnesiCod(Dictionary<int, List<Entita.AnamnesiTipologia>> Dic)
        {
            Dictionary<string, Entita.AnamnesiTipologia> DicTipAnam = new Dictionary<string, Entita.AnamnesiTipologia>();
            foreach (KeyValuePair<int, List<Entita.AnamnesiTipologia>> KVP in Dic)
            {
                foreach (Entita.AnamnesiTipologia o in KVP.Value)
                {
                    if (DicTipAnam.ContainsKey(o.CODANAMNESI) == false)
                    {
                        DicTipAnam.Add(o.CODANAMNESI, o);
                    }
                }
            }
            return DicTipAnam;
        }

        /// <summary>
        /// CODANAMNESI is the key at position 0, and the other columns follow Parse's order, 1 to
        /// 6.
        /// </summary>
        public override bool Update(Entita.AnamnesiTipologia o)
        {
            DbParameter p1 = newParameter("CODANAMNESI", DbType.String);
            p1.Value = o.CODANAMNESI;

            DbParameter p2 = newParameter("IDSEZIONE", DbType.Int32);
            p2.Value = o.IDSEZIONE;

            DbParameter p3 = newParameter("CodiceNome", DbType.String);
            p3.Value = o.CodiceNome;

            DbParameter p4 = newParameter("CodiceDescrizioneRichiesta", DbType.String);
            p4.Value = o.CodiceDescrizioneRichiesta;

            DbParameter p5 = newParameter("RichiedeDescrizione", DbType.Boolean);
            p5.Value = o.RichiedeDescrizione;

            DbParameter p9 = newParameter("EntitaUtente", DbType.Boolean);
            p9.Value = o.EntitaUtente;

            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            p0.Value = (int)o.BitArr;

            return ExecuteUpdate(1, new DbParameter[]
            {
                p1,//0
                p2,//1
                p3,//2
                p4,//3
                p5,//4
                p9,//5
                p0//6
                
            });
        }
        /// <summary>
        /// Unlike Insert in the numeric-key tables, this one sends the key CODANAMNESI along with
        /// the other columns, so the code held in o is part of what gets written.
        /// </summary>
        public override bool Insert(Entita.AnamnesiTipologia o)
        {
            DbParameter p1 = newParameter("CODANAMNESI", DbType.String);
            p1.Value = o.CODANAMNESI;

            DbParameter p2 = newParameter("IDSEZIONE", DbType.Int32);
            p2.Value = o.IDSEZIONE;

            DbParameter p3 = newParameter("CodiceNome", DbType.String);
            p3.Value = o.CodiceNome;

            DbParameter p4 = newParameter("CodiceDescrizioneRichiesta", DbType.String);
            p4.Value = o.CodiceDescrizioneRichiesta;

            DbParameter p5 = newParameter("RichiedeDescrizione", DbType.Boolean);
            p5.Value = o.RichiedeDescrizione;

            DbParameter p9 = newParameter("EntitaUtente", DbType.Boolean);
            p9.Value = o.EntitaUtente;

            DbParameter p0 = newParameter("BitArray", DbType.Int32);
            p0.Value = (int)o.BitArr;

            return ExecuteInsert(new DbParameter[]
            {   
                p1,
                p2,
                p3,
                p4,
                p5,
                p9,
                p0
            });
        }
        /// <summary>
        /// Removes a type by its code only.
        /// </summary>
        public override bool Delete(Entita.AnamnesiTipologia o)
        {
            DbParameter p1 = newParameter("CODANAMNESI", DbType.String);
            p1.Value = o.CODANAMNESI;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }

        /// <summary>
        /// Deletes by section instead of by code; only the parameter name and value differ from
        /// Delete.
        /// </summary>
        public bool DeleteAnamnesiSezione(int IDSEZIONE)
        {
            DbParameter p1 = newParameter("IDSEZIONE", DbType.Int32);
            p1.Value = IDSEZIONE;

            return ExecuteDelete(new DbParameter[]
            {
                p1
            });
        }
        /// <summary>
        /// Positional reads 0 to 6, matching the parameter order of Update and Insert; the last
        /// column is cast back to uint.
        /// </summary>
        public override Entita.AnamnesiTipologia Parse(DbDataReader dr)
        {
            return new Entita.AnamnesiTipologia()
            {
                CODANAMNESI = GetString(dr, 0),
                IDSEZIONE = GetInt32(dr, 1),
                CodiceNome = GetString(dr, 2),
                CodiceDescrizioneRichiesta = GetString(dr, 3),
                RichiedeDescrizione = GetBoolean(dr, 4),
                EntitaUtente = GetBoolean(dr, 5),
                BitArr = (uint)GetInt32(dr, 6),
            };
        }
    }
}
