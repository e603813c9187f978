/*
 * Derives balance statistics for an exam from its sequence of pesate, producing three results: one
 * for the general centre and one each for the left and right centres. The detailed overload walks
 * the pesate twice. The first pass sums positions, sensor readings and step distances to get
 * means, path length, area and speeds. The second pass needs those means; it accumulates variances
 * and extremes, after which the left and right x values are shifted by a fixed offset and power
 * and hourly calorie figures are derived. The single-argument overload stores the three results on
 * the exam and in a static cache keyed by patient and exam, which SvuotaCache discards.
 */
using System;
using System.Collections.Generic;
using ValbeFen.Entita;

namespace ValbeFen.Pedana
{
    public class DatiStatisticiEsame : ValbeFen.Entita.IDatiStatisticiEsame
    {
        #region localvar

        /// <summary>
        /// The numeric values 0, 1, 2 coincide with the slots of the cached array: Generale at 0,
        /// Sinistro at 1, Destro at 2.
        /// </summary>
        public enum tipologiaPiede
        {
            Generale = 0,
            Sinistro,
            Destro
        }
 
        private tipologiaPiede _Tipo;//Tipo di piede, generale, sinistro, destro

        /// <summary>
        /// BxCentrato and ByCentrato hold the side means captured just before the lateral shift at
        /// the end of the calculation; they are set only on Sinistro and Destro and stay 0 on
        /// Generale.
        /// </summary>
        private double _BxCentrato;
        private double _ByCentrato;

        /// <summary>
        /// After the calculation, Bx, Bxmin and Bxmax of Sinistro are moved by +102.333… and those
        /// of Destro by −102.333…. The variances, however, are taken against the unshifted means.
        /// </summary>
        private double _Bx; //Media del baricentro x
        private double _By; //Media del baricentro y

        private double _Bxmin; //Minimo valore del baricentro per x all'interno dell'esame
        private double _Bymin; //Minimo valore del baricentro per y all'interno dell'esame

        private double _Bxmax; //Massimo valore del baricentro per x all'interno dell'esame
        private double _Bymax; //Massimo valore del baricentro per y all'interno dell'esame


        private double _VarianzaX; //Varianza della posizione del baricentro all'interno dell'esame per x
        private double _VarianzaY; //Varianza della posizione del baricentro all'interno dell'esame per y

        private double _ScartoQuadraticoMedioX;//Scarto Quadratico medio della varianza del baricentro per x
        private double _ScartoQuadraticoMedioY;//Scarto Quadratico medio della varianza del baricentro per y

        private double _V; //Media della velocità 
        private double _Vx; //Media della velocità x
        private double _Vy; //Media della velocità y
        /// <summary>
        /// Filled only on the Generale instance. These fields are private with no property, and
        /// they serve as the mean speeds against which the per-sensor variances on Sinistro and
        /// Destro are measured.
        /// </summary>
        private double VS1; //media della velocità sensore 1 (avampiede)
        private double VS2; //media della velocità sensore 2 (avampiede)
        private double VS3; //media della velocità sensore 3 (avampiede)
        private double VD1; //media della velocità sensore 1 (retropiede)
        private double VD2; //media della velocità sensore 2 (retropiede)
        private double VD3; //media della velocità sensore 3 (retropiede)

        private double _VarianzaVelocita; //Varianza della velocità del baricentro all'interno dell'esame
        private double _SqmVelocita;//Scarto Quadratico medio della varianza della velocità                

        private double _Area;//Area coperta dal baricentro (in mm2)
        private double _Lunghezza;//Lunghezza coperta dal baricentro (in mm)
        /// <summary>
        /// Only Generale gets a PesoMedio; on Sinistro and Destro it stays null.
        /// </summary>
        private Pesata _PesoMedio;//Peso medio dell'esame (in Kg)

        private double _RapportodiForma;

        /// <summary>
        /// Only Sinistro receives the S1..S3 values and only Destro the D1..D3 values.
        /// </summary>
        private double _VarianzaVelocitaS1;///Varianza della media della velocità calcolata sul sensore 1 (Avampiede) rispetto al valore del sensore grezzo
        private double _VarianzaVelocitaS2;///Varianza della media della velocità calcolata sul sensore 2 (Avampiede) rispetto al valore del sensore grezzo
        private double _VarianzaVelocitaS3;///Varianza della media della velocità calcolata sul sensore 3 (Avampiede) rispetto al valore del sensore grezzo
        private double _VarianzaVelocitaD1;///Varianza della media della velocità calcolata sul sensore 1 (Retropiede) rispetto al valore del sensore grezzo
        private double _VarianzaVelocitaD2;///Varianza della media della velocità calcolata sul sensore 2 (Retropiede) rispetto al valore del sensore grezzo
        private double _VarianzaVelocitaD3;///Varianza della media della velocità calcolata sul sensore 3 (Retropiede) rispetto al valore del sensore grezzo

        private double _PotenzaLavoroBaricentro;
        private double _ConsumoCalorieOrarie;

        /// <summary>
        /// Cache keyed by IDPAZIENTE, then IDESAME, holding the array {Generale, Sinistro, Destro};
        /// it lives for the whole process until SvuotaCache replaces it.
        /// </summary>
        private static Dictionary<int, Dictionary<int, DatiStatisticiEsame[]>> DicEsami = new Dictionary<int, Dictionary<int, DatiStatisticiEsame[]>>();
        #endregion localvar
        #region getset
        public DatiStatisticiEsame()
        { 

        }

        public tipologiaPiede Tipo
        {
            get
            {
                return _Tipo;
            }
            set
            {
                _Tipo = value;
            }
        }

        public double BxCentrato
        {
            get
            {
                return _BxCentrato;
            }
            set
            {
                _BxCentrato = value;
            }
        }

        public double ByCentrato
        {
            get
            {
                return  _ByCentrato;
            }
            set
            {
                _ByCentrato = value;
            }
        }

        public double Bx
        {
            get
            {
                return _Bx;
            }
            set
            {
                _Bx = value;
            }
        }

        public double By
        {
            get
            {
                return _By;
            }
            set
            {
                _By = value;                
            }
        }

        public double Bxmin
        {
            get
            {
                return _Bxmin;
            }
            set
            {
                _Bxmin = value;
            }
        }

        public double Bymin
        {
            get
            {
                return _Bymin;
            }
            set
            {
                _Bymin = value;
            }
        }

        public double Bxmax
        {
            get
            {
                return _Bxmax;
            }
            set
            {
                _Bxmax = value;
            }
        }

        public double Bymax
        {
            get
            {
                return _Bymax;
            }
            set
            {
                _Bymax = value;
            }
        }

        public double VarianzaX
        {
            get
            {
                return _VarianzaX;
            }
            set
            {
                _VarianzaX = value;
            }
        }

        public double VarianzaY
        {
            get
            {
                return _VarianzaY;
            }
            set
            {
                _VarianzaY = value;
            }
        }

        public double ScartoQuadraticoMedioX
        {
            get
            {
                return _ScartoQuadraticoMedioX;
            }
            set
            {
                _ScartoQuadraticoMedioX = value;
            }
        }

        public double ScartoQuadraticoMedioY
        {
            get
            {
                return _ScartoQuadraticoMedioY;
            }
            set
            {
                _ScartoQuadraticoMedioY = value;
            }
        }

        public double V
        {
            get
            {
                return _V;
            }
            set
            {
                _V = value;
            }
        }

        public double Vx
        {
            get
            {
                return _Vx;
            }
            set
            {
                _Vx = value;
            }
        }

        public double Vy
        {
            get
            {
                return _Vy;
            }
            set
            {
                _Vy = value;
            }
        }

        public double VarianzaVelocita
        {
            get
            {
                return _VarianzaVelocita;
            }
            set
            {
                _VarianzaVelocita = value;
            }
        }

        public double SqmVelocita
        {
            get
            {
                return _SqmVelocita;
            }
            set
            {
                _SqmVelocita = value;
            }
        }

        public double Area
        {
            get
            {
                return _Area;
            }
            set
            {
                _Area = value;
            }
        }

        public double Lunghezza
        {
            get
            {
                return _Lunghezza;
            }
            set
            {
                _Lunghezza = value;
            }
        }

        public Pesata PesoMedio
        {
            get
            {
                return _PesoMedio;
            }
            set
            {
                _PesoMedio = value;
            }
        }

     

        public double RapportodiForma
        {
            get
            {
                double _rapportodiforma;
                // Computes the width over the height of the box spanned by the extremes; for
                // example, x from 10 to 30 and y from 0 to 40 gives 20/40 = 0.5. Because both
                // extremes of a side get the same lateral offset, that shift never changes the
                // ratio.
                _rapportodiforma = Math.Abs(Bxmax - Bxmin) / Math.Abs(Bymax - Bymin);
                // Zero width with zero height is 0/0 = NaN and returns 0; a zero height with
                // nonzero width yields positive infinity, which passes through.
                if (Double.IsNaN(_rapportodiforma))
                {
                    return 0;
                }
                return _rapportodiforma;
            }
            set
            {
                _RapportodiForma = value;
            }
        }

        public double VarianzaVelocitaS1
        {
            get
            {
                return _VarianzaVelocitaS1;
            }
            set
            {
                _VarianzaVelocitaS1 = value;
            }
        }

        public double VarianzaVelocitaS2
        {
            get
            {
                return _VarianzaVelocitaS2;
            }
            set
            {
                _VarianzaVelocitaS2 = value;
            }
        }

        public double VarianzaVelocitaS3
        {
            get
            {
                return _VarianzaVelocitaS3;
            }
            set
            {
                _VarianzaVelocitaS3 = value;
            }
        }

        public double VarianzaVelocitaD1
        {
            get
            {
                return _VarianzaVelocitaD1;
            }
            set
            {
                _VarianzaVelocitaD1 = value;
            }
        }

        public double VarianzaVelocitaD2
        {
            get
            {
                return _VarianzaVelocitaD2;
            }
            set
            {
                _VarianzaVelocitaD2 = value;
            }
        }

        public double VarianzaVelocitaD3
        {
            get
            {
                return _VarianzaVelocitaD3;
            }
            set
            {
                _VarianzaVelocitaD3 = value;
            }
        }

        /// <summary>
        /// Returns the angle in degrees between the segment (x1,y1)-(x2,y2) and the y axis, always
        /// within 0..90 since both legs are absolute values. acos(a/c) is the angle with the x
        /// axis. For example, (0,0)-(1,1) gives a=1, c=√2, acos(0.707)=45°, and returns 45;
        /// (0,0)-(0,2) gives a=0 and returns 0. Identical points make c=0 and the result NaN.
        /// </summary>
        public static double CalcolaAngoloConAsseY(double x1, double y1, double x2, double y2)
        {
            double a = Math.Abs(x2 - x1);
            double b = Math.Abs(y2 - y1);

            double c = Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));

            double angoloDeg = Math.Acos(a / c) * 180 / Math.PI; 
            return 90 - angoloDeg;
        }

        public double PotenzaLavoroBaricentro
        {
            get { return _PotenzaLavoroBaricentro; }
            set { _PotenzaLavoroBaricentro = value; }
        }

        public double ConsumoCalorieOrarie
        {
            get { return _ConsumoCalorieOrarie; }
            set { _ConsumoCalorieOrarie = value; }
        }

        /// <summary>
        /// Path length per unit of area; for example, Lunghezza 500 with Area 250 gives 2. A zero
        /// Area returns 0 instead of dividing.
        /// </summary>
        public double RapportoLunghezzaArea
        {
            get
            {
                if (Area > 0)
                {
                    return Lunghezza / Area;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Set to true when any pesata has a sensor reading of 0 or below. An S sensor flags
        /// Generale and Sinistro, a D sensor flags Generale and Destro, and nothing resets the flag
        /// during the calculation.
        /// </summary>
        public bool HasPesateInvalide { get; set; }

        #endregion getset

        #region function
        /// <summary>
        /// Always creates three fresh instances and fills them from e.ListaPesate, using e.Hz to
        /// turn per-pesata step distances into per-second speeds; this overload neither reads nor
        /// writes the cache.
        /// </summary>
        public static void CalcolaDatiStatisticiEsame(ValbeFen.Entita.Esame e, out DatiStatisticiEsame Generale, out DatiStatisticiEsame Sinistro, out DatiStatisticiEsame Destro)
        {
            Generale = new DatiStatisticiEsame();
            Sinistro = new DatiStatisticiEsame();
            Destro = new DatiStatisticiEsame();
            Generale.Tipo = DatiStatisticiEsame.tipologiaPiede.Generale;
            Sinistro.Tipo = DatiStatisticiEsame.tipologiaPiede.Sinistro;
            Destro.Tipo = DatiStatisticiEsame.tipologiaPiede.Destro;

            // A null list is treated as empty, which yields all-zero statistics apart from the
            // lateral offsets applied at the end.
            List<Pesata> lPesate = e.ListaPesate; 

            if (lPesate == null)
                lPesate = new List<Pesata>();

            // contatorePesate counts the pesate seen so far. The blank predecessor is never read,
            // because the step guard below only opens once it has been replaced by a real pesata.
            int contatorePesate = 0;
            Pesata pesataPrecedente = new Pesata();
            // PesoMedio first collects the sums of the six sensor readings and is divided by the
            // count after the loop.
            Generale.PesoMedio = new Pesata();
            foreach (Pesata p in lPesate)
            {
                //per tutti i tipi
                Generale.Bx += p.BaricentroGenerale.X;
                Generale.By += p.BaricentroGenerale.Y;

                Sinistro.Bx += p.BaricentroSinistro.X;
                Sinistro.By += p.BaricentroSinistro.Y;

                Destro.Bx += p.BaricentroDestro.X;
                Destro.By += p.BaricentroDestro.Y;

                //Peso medio
                Generale.PesoMedio.S1 += p.S1;
                Generale.PesoMedio.S2 += p.S2;
                Generale.PesoMedio.S3 += p.S3;
                Generale.PesoMedio.D1 += p.D1;
                Generale.PesoMedio.D2 += p.D2;
                Generale.PesoMedio.D3 += p.D3;

                // Step quantities are accumulated only from the third pesata onward, each using
                // the distance to the pesata just before it.
                if (contatorePesate > 1)
                {
                    //lunghezza dell'esame
                    Generale.Lunghezza += (Math.Sqrt(Math.Pow((p.BaricentroGenerale.X - pesataPrecedente.BaricentroGenerale.X), 2) + Math.Pow((p.BaricentroGenerale.Y - pesataPrecedente.BaricentroGenerale.Y), 2)));
                    Sinistro.Lunghezza += (Math.Sqrt(Math.Pow((p.BaricentroSinistro.X - pesataPrecedente.BaricentroSinistro.X), 2) + Math.Pow((p.BaricentroSinistro.Y - pesataPrecedente.BaricentroSinistro.Y), 2)));
                    Destro.Lunghezza += (Math.Sqrt(Math.Pow((p.BaricentroDestro.X - pesataPrecedente.BaricentroDestro.X), 2) + Math.Pow((p.BaricentroDestro.Y - pesataPrecedente.BaricentroDestro.Y), 2)));

                    //Area dell'esame
                    Generale.Area += (Math.Abs((p.BaricentroGenerale.X - pesataPrecedente.BaricentroGenerale.X) * (p.BaricentroGenerale.Y - pesataPrecedente.BaricentroGenerale.Y)));
                    Sinistro.Area += (Math.Abs((p.BaricentroSinistro.X - pesataPrecedente.BaricentroSinistro.X) * (p.BaricentroSinistro.Y - pesataPrecedente.BaricentroSinistro.Y)));
                    Destro.Area += (Math.Abs((p.BaricentroDestro.X - pesataPrecedente.BaricentroDestro.X) * (p.BaricentroDestro.Y - pesataPrecedente.BaricentroDestro.Y)));

                    //Velocita dell'esame
                    Generale.V += Math.Sqrt(Math.Pow((p.BaricentroGenerale.X - pesataPrecedente.BaricentroGenerale.X), 2) + Math.Pow((p.BaricentroGenerale.Y - pesataPrecedente.BaricentroGenerale.Y), 2));
                    Sinistro.V += Math.Sqrt(Math.Pow((p.BaricentroSinistro.X - pesataPrecedente.BaricentroSinistro.X), 2) + Math.Pow((p.BaricentroSinistro.Y - pesataPrecedente.BaricentroSinistro.Y), 2));
                    Destro.V += Math.Sqrt(Math.Pow((p.BaricentroDestro.X - pesataPrecedente.BaricentroDestro.X), 2) + Math.Pow((p.BaricentroDestro.Y - pesataPrecedente.BaricentroDestro.Y), 2));

                    //Velocità dell'esame x
                    Generale.Vx += Math.Abs(p.BaricentroGenerale.X - pesataPrecedente.BaricentroGenerale.X);
                    Sinistro.Vx += Math.Abs(p.BaricentroSinistro.X - pesataPrecedente.BaricentroSinistro.X);
                    Destro.Vx += Math.Abs(p.BaricentroDestro.X - pesataPrecedente.BaricentroDestro.X);

                    //Velocità dell'esame y
                    Generale.Vy += Math.Abs(p.BaricentroGenerale.Y - pesataPrecedente.BaricentroGenerale.Y);
                    Sinistro.Vy += Math.Abs(p.BaricentroSinistro.Y - pesataPrecedente.BaricentroSinistro.Y);
                    Destro.Vy += Math.Abs(p.BaricentroDestro.Y - pesataPrecedente.BaricentroDestro.Y);

                    //Velocità dei singoli sensori
                    Generale.VS1 += Math.Sqrt(Math.Pow((p.PosizioneS1.X - pesataPrecedente.PosizioneS1.X), 2) + Math.Pow((p.PosizioneS1.Y - pesataPrecedente.PosizioneS1.Y), 2));
                    Generale.VS2 += Math.Sqrt(Math.Pow((p.PosizioneS2.X - pesataPrecedente.PosizioneS2.X), 2) + Math.Pow((p.PosizioneS2.Y - pesataPrecedente.PosizioneS2.Y), 2));
                    Generale.VS3 += Math.Sqrt(Math.Pow((p.PosizioneS3.X - pesataPrecedente.PosizioneS3.X), 2) + Math.Pow((p.PosizioneS3.Y - pesataPrecedente.PosizioneS3.Y), 2));
                    Generale.VD1 += Math.Sqrt(Math.Pow((p.PosizioneD1.X - pesataPrecedente.PosizioneD1.X), 2) + Math.Pow((p.PosizioneD1.Y - pesataPrecedente.PosizioneD1.Y), 2));
                    Generale.VD2 += Math.Sqrt(Math.Pow((p.PosizioneD2.X - pesataPrecedente.PosizioneD2.X), 2) + Math.Pow((p.PosizioneD2.Y - pesataPrecedente.PosizioneD2.Y), 2));
                    Generale.VD3 += Math.Sqrt(Math.Pow((p.PosizioneD3.X - pesataPrecedente.PosizioneD3.X), 2) + Math.Pow((p.PosizioneD3.Y - pesataPrecedente.PosizioneD3.Y), 2));
 
                }
                //Pesate
                if (p.S1 <= 0 || p.S2 <= 0 || p.S3 <= 0)
                {
                    Generale.HasPesateInvalide = true;
                    Sinistro.HasPesateInvalide = true;
                }
                if (p.D1 <= 0 || p.D2 <= 0 || p.D3 <= 0)
                {
                    Generale.HasPesateInvalide = true;
                    Destro.HasPesateInvalide = true;
                }

                // The predecessor must be updated after the step block, so the next pesata
                // measures its step from this one.
                pesataPrecedente = p;
                contatorePesate++;


            }
            // The guard keeps an empty list from dividing by zero; all sums then stay 0.
            if (contatorePesate > 0)
            {
                // This is the number of intervals between pesate, clamped to 1 so that a single
                // pesata does not divide by zero.
                int numeroFrames = contatorePesate - 1;
                if (numeroFrames <= 0)
                {
                    numeroFrames = 1;
                }
                Generale.Bx = Generale.Bx / contatorePesate;
                Generale.By = Generale.By / contatorePesate;

                // The speed is the summed distance × Hz / intervals; for example, a summed path of
                // 6 over 5 pesate at Hz 100 gives 6·100/4 = 150.
                Generale.V = Generale.V * (e.Hz) / (numeroFrames);
                Generale.Vx = Generale.Vx * (e.Hz) / (numeroFrames);
                Generale.Vy = Generale.Vy * (e.Hz) / (numeroFrames);
                Generale.VS1 = Generale.VS1 * (e.Hz) / (numeroFrames);
                Generale.VS2 = Generale.VS2 * (e.Hz) / (numeroFrames);
                Generale.VS3 = Generale.VS3 * (e.Hz) / (numeroFrames);
                Generale.VD1 = Generale.VD1 * (e.Hz) / (numeroFrames);
                Generale.VD2 = Generale.VD2 * (e.Hz) / (numeroFrames);
                Generale.VD3 = Generale.VD3 * (e.Hz) / (numeroFrames);

                // Sinistro and Destro get mean centres and speeds, but no per-sensor speeds.
                Sinistro.Bx = Sinistro.Bx / contatorePesate;
                Sinistro.By = Sinistro.By / contatorePesate;
                Sinistro.V = Sinistro.V * (e.Hz) / numeroFrames;
                Sinistro.Vx = Sinistro.Vx * (e.Hz) / numeroFrames;
                Sinistro.Vy = Sinistro.Vy * (e.Hz) / numeroFrames;

                Destro.Bx = Destro.Bx / contatorePesate;
                Destro.By = Destro.By / contatorePesate;
                Destro.V = Destro.V * (e.Hz) / numeroFrames;
                Destro.Vx = Destro.Vx * (e.Hz) / numeroFrames;
                Destro.Vy = Destro.Vy * (e.Hz) / numeroFrames;

                //Peso medio
                Generale.PesoMedio.S1 = Generale.PesoMedio.S1 / contatorePesate;
                Generale.PesoMedio.S2 = Generale.PesoMedio.S2 / contatorePesate;
                Generale.PesoMedio.S3 = Generale.PesoMedio.S3 / contatorePesate;
                Generale.PesoMedio.D1 = Generale.PesoMedio.D1 / contatorePesate;
                Generale.PesoMedio.D2 = Generale.PesoMedio.D2 / contatorePesate;
                Generale.PesoMedio.D3 = Generale.PesoMedio.D3 / contatorePesate;
            }

            // The extremes start at ±1000000, so the first pesata replaces them; a coordinate
            // beyond that range would not be recorded.
            Generale.Bxmin = 1000000;
            Generale.Bymin = 1000000;
            Generale.Bxmax = -1000000;
            Generale.Bymax = -1000000;

            Sinistro.Bxmin = 1000000;
            Sinistro.Bymin = 1000000;
            Sinistro.Bxmax = -1000000;
            Sinistro.Bymax = -1000000;

            Destro.Bxmin = 1000000;
            Destro.Bymin = 1000000;
            Destro.Bxmax = -1000000;
            Destro.Bymax = -1000000;

            // The counter is reset so that the step guard in this second pass waits until
            // pesataPrecedente has been reassigned from the current list.
            contatorePesate = 0;

            foreach (Pesata p in lPesate)
            {
                double v = 0;

                if (contatorePesate > 1)
                {
                    // v is the speed of a single step (distance × Hz), compared with the mean
                    // speed from the first pass; for example, a step of 0.5 at Hz 100 gives v =
                    // 50, and against a mean of 40 it adds 100.
                    v = Math.Sqrt(Math.Pow((p.BaricentroGenerale.X - pesataPrecedente.BaricentroGenerale.X), 2) + Math.Pow((p.BaricentroGenerale.Y - pesataPrecedente.BaricentroGenerale.Y), 2)) *e.Hz;
                    Generale.VarianzaVelocita += Math.Pow((v - Generale.V), 2);

                    v = Math.Sqrt(Math.Pow((p.BaricentroSinistro.X - pesataPrecedente.BaricentroSinistro.X), 2) + Math.Pow((p.BaricentroSinistro.Y - pesataPrecedente.BaricentroSinistro.Y), 2)) * e.Hz;
                    Sinistro.VarianzaVelocita += Math.Pow((v - Sinistro.V), 2);

                    v = Math.Sqrt(Math.Pow((p.BaricentroDestro.X - pesataPrecedente.BaricentroDestro.X), 2) + Math.Pow((p.BaricentroDestro.Y - pesataPrecedente.BaricentroDestro.Y), 2)) * e.Hz;
                    Destro.VarianzaVelocita += Math.Pow((v - Destro.V), 2);

                    // Aggiunta per DETTAGLIO (4) TABELLA
                    v = Math.Sqrt(Math.Pow((p.PosizioneS1.X - pesataPrecedente.PosizioneS1.X), 2) + Math.Pow((p.PosizioneS1.Y - pesataPrecedente.PosizioneS1.Y), 2)) * e.Hz;
                    Sinistro.VarianzaVelocitaS1 += Math.Pow((v - Generale.VS1), 2);

                    v = Math.Sqrt(Math.Pow((p.PosizioneS2.X - pesataPrecedente.PosizioneS2.X), 2) + Math.Pow((p.PosizioneS2.Y - pesataPrecedente.PosizioneS2.Y), 2)) * e.Hz;
                    Sinistro.VarianzaVelocitaS2 += Math.Pow((v - Generale.VS2), 2);

                    v = Math.Sqrt(Math.Pow((p.PosizioneS3.X - pesataPrecedente.PosizioneS3.X), 2) + Math.Pow((p.PosizioneS3.Y - pesataPrecedente.PosizioneS3.Y), 2)) * e.Hz;
                    Sinistro.VarianzaVelocitaS3 += Math.Pow((v - Generale.VS3), 2);

                    v = Math.Sqrt(Math.Pow((p.PosizioneD1.X - pesataPrecedente.PosizioneD1.X), 2) + Math.Pow((p.PosizioneD1.Y - pesataPrecedente.PosizioneD1.Y), 2)) * e.Hz;
                    Destro.VarianzaVelocitaD1 += Math.Pow((v - Generale.VD1), 2);

                    v = Math.Sqrt(Math.Pow((p.PosizioneD2.X - pesataPrecedente.PosizioneD2.X), 2) + Math.Pow((p.PosizioneD2.Y - pesataPrecedente.PosizioneD2.Y), 2)) * e.Hz;
                    Destro.VarianzaVelocitaD2 += Math.Pow((v - Generale.VD2), 2);

                    v = Math.Sqrt(Math.Pow((p.PosizioneD3.X - pesataPrecedente.PosizioneD3.X), 2) + Math.Pow((p.PosizioneD3.Y - pesataPrecedente.PosizioneD3.Y), 2)) * e.Hz;
                    Destro.VarianzaVelocitaD3 += Math.Pow((v - Generale.VD3), 2);
                }

                // Squared deviations are taken from the first-pass means, which have not yet
                // received the lateral offset, so the positions and means are in the same
                // coordinates.
                Generale.VarianzaX += Math.Pow((Generale.Bx - p.BaricentroGenerale.X), 2);
                Generale.VarianzaY += Math.Pow((Generale.By - p.BaricentroGenerale.Y), 2);

                Sinistro.VarianzaX += Math.Pow((Sinistro.Bx - p.BaricentroSinistro.X), 2);
                Sinistro.VarianzaY += Math.Pow((Sinistro.By - p.BaricentroSinistro.Y), 2);

                Destro.VarianzaX += Math.Pow((Destro.Bx - p.BaricentroDestro.X), 2);
                Destro.VarianzaY += Math.Pow((Destro.By - p.BaricentroDestro.Y), 2);

                // The extremes are tracked in unshifted coordinates and receive the same offset as
                // Bx afterwards.
                if (p.BaricentroGenerale.X > Generale.Bxmax)
                {
                    Generale.Bxmax = p.BaricentroGenerale.X;
                }

                if (p.BaricentroGenerale.Y > Generale.Bymax)
                {
                    Generale.Bymax = p.BaricentroGenerale.Y;
                }

                if (p.BaricentroSinistro.X > Sinistro.Bxmax)
                {
                    Sinistro.Bxmax = p.BaricentroSinistro.X;
                }
                if (p.BaricentroSinistro.Y > Sinistro.Bymax)
                {
                    Sinistro.Bymax = p.BaricentroSinistro.Y;
                }
                if (p.BaricentroDestro.X > Destro.Bxmax)
                {
                    Destro.Bxmax = p.BaricentroDestro.X;
                }
                if (p.BaricentroDestro.Y > Destro.Bymax)
                {
                    Destro.Bymax = p.BaricentroDestro.Y;
                }

                if (p.BaricentroGenerale.X < Generale.Bxmin)
                {
                    Generale.Bxmin = p.BaricentroGenerale.X;
                }
                if (p.BaricentroGenerale.Y < Generale.Bymin)
                {
                    Generale.Bymin = p.BaricentroGenerale.Y;
                }

                if (p.BaricentroSinistro.X < Sinistro.Bxmin)
                {
                    Sinistro.Bxmin = p.BaricentroSinistro.X;
                }
                if (p.BaricentroSinistro.Y < Sinistro.Bymin)
                {
                    Sinistro.Bymin = p.BaricentroSinistro.Y;
                }
                if (p.BaricentroDestro.X < Destro.Bxmin)
                {
                    Destro.Bxmin = p.BaricentroDestro.X;
                }
                if (p.BaricentroDestro.Y < Destro.Bymin)
                {
                    Destro.Bymin = p.BaricentroDestro.Y;
                }

                pesataPrecedente = p;
                contatorePesate++;

            }

            // With no pesate the ±1000000 sentinels would survive, so they are zeroed; the lateral
            // shift below still applies, leaving the Sinistro extremes at 102.333… and the Destro
            // extremes at −102.333….
            if (lPesate.Count == 0)
            {
                Generale.Bxmin = 0;
                Generale.Bymin = 0;
                Generale.Bxmax = 0;
                Generale.Bymax = 0;

                Sinistro.Bxmin = 0;
                Sinistro.Bymin = 0;
                Sinistro.Bxmax = 0;
                Sinistro.Bymax = 0;

                Destro.Bxmin = 0;
                Destro.Bymin = 0;
                Destro.Bxmax = 0;
                Destro.Bymax = 0;
            }


            // Population variance: the sum of squares is divided by the full pesata count, not by
            // count − 1.
            if (contatorePesate > 0)
            {
                Generale.VarianzaX = Generale.VarianzaX / contatorePesate;
                Generale.VarianzaY = Generale.VarianzaY / contatorePesate;

                Sinistro.VarianzaX = Sinistro.VarianzaX / contatorePesate;
                Sinistro.VarianzaY = Sinistro.VarianzaY / contatorePesate;
                Destro.VarianzaX = Destro.VarianzaX / contatorePesate;
                Destro.VarianzaY = Destro.VarianzaY / contatorePesate;
            }
            // Standard deviations come from the variances; with no pesate the variances are 0 and
            // so are these.
            Generale.ScartoQuadraticoMedioX = Math.Sqrt(Generale.VarianzaX);
            Generale.ScartoQuadraticoMedioY = Math.Sqrt(Generale.VarianzaY);

            Sinistro.ScartoQuadraticoMedioX = Math.Sqrt(Sinistro.VarianzaX);
            Sinistro.ScartoQuadraticoMedioY = Math.Sqrt(Sinistro.VarianzaY);
            Destro.ScartoQuadraticoMedioX = Math.Sqrt(Destro.VarianzaX);
            Destro.ScartoQuadraticoMedioY = Math.Sqrt(Destro.VarianzaY);

            // The speed variances are divided by the full pesata count, the same divisor as the
            // position variances.
            if (contatorePesate > 0)
            {
                Generale.VarianzaVelocita = Generale.VarianzaVelocita / contatorePesate;
                Generale.SqmVelocita = Math.Sqrt(Generale.VarianzaVelocita);

                Sinistro.VarianzaVelocita = Sinistro.VarianzaVelocita / contatorePesate;
                Sinistro.SqmVelocita = Math.Sqrt(Sinistro.VarianzaVelocita);

                Destro.VarianzaVelocita = Destro.VarianzaVelocita / contatorePesate;
                Destro.SqmVelocita = Math.Sqrt(Destro.VarianzaVelocita);

                // Aggiunta per DETTAGLIO (4) TABELLA
                Sinistro.VarianzaVelocitaS1 = Sinistro.VarianzaVelocitaS1 / contatorePesate;
                Sinistro.VarianzaVelocitaS2 = Sinistro.VarianzaVelocitaS2 / contatorePesate;
                Sinistro.VarianzaVelocitaS3 = Sinistro.VarianzaVelocitaS3 / contatorePesate;

                Destro.VarianzaVelocitaD1 = Destro.VarianzaVelocitaD1 / contatorePesate;
                Destro.VarianzaVelocitaD2 = Destro.VarianzaVelocitaD2 / contatorePesate;
                Destro.VarianzaVelocitaD3 = Destro.VarianzaVelocitaD3 / contatorePesate;
            }

            Generale.Bx = Generale.Bx - 0;
            // The mean is saved before the shift. The shift then moves Sinistro x by +102.333… and
            // Destro x by −102.333…, so a side mean of 10 becomes 112.333… for Sinistro and
            // −92.333… for Destro; Generale and all y values are left unchanged.
            Sinistro.BxCentrato = Sinistro.Bx;//considero il centro
            Sinistro.Bx = Sinistro.Bx - (-1 * 102.33333333333333); //La pedana sx è più indietro
            Destro.BxCentrato = Destro.Bx;//considero il centro
            Destro.Bx = Destro.Bx - (1 * 102.33333333333333); //La pedana dx è più avanti

            Generale.By = Generale.By - 0;
            Sinistro.ByCentrato = Sinistro.By;//considero il centro
            Sinistro.By = Sinistro.By - 0;
            Destro.ByCentrato = Destro.By;//considero il centro
            Destro.By = Destro.By - 0;

            Generale.Bxmin = Generale.Bxmin - 0;
            // The extremes get the same offset as the mean, so Bx stays between Bxmin and Bxmax.
            Sinistro.Bxmin = Sinistro.Bxmin - (-1 * 102.33333333333333); //La pedana sx è più indietro
            Destro.Bxmin = Destro.Bxmin - (1 * 102.33333333333333); //La pedana dx è più avanti

            Generale.Bymin = Generale.Bymin - 0;
            Sinistro.Bymin = Sinistro.Bymin - 0;
            Destro.Bymin = Destro.Bymin - 0;


            Generale.Bxmax = Generale.Bxmax - 0;
            Sinistro.Bxmax = Sinistro.Bxmax - (-1 * 102.33333333333333); //La pedana sx è più indietro
            Destro.Bxmax = Destro.Bxmax - (1 * 102.33333333333333); //La pedana dx è più avanti

            Generale.Bymax = Generale.Bymax - 0;
            Sinistro.Bymax = Sinistro.Bymax - 0;
            Destro.Bymax = Destro.Bymax - 0;


            // The result is the mean total weight × path in metres (Lunghezza / 1000) × 9.8,
            // divided by the duration in seconds. For example, 70 × 2 × 9.8 / 20 = 68.6. Only
            // Generale receives this value.
            Generale.PotenzaLavoroBaricentro = Generale.PesoMedio.PesoTotale * Generale.Lunghezza / 1000 * 9.8 / (e.DurataEsame_ms / 1000);
            // For example, 68.6 × 3.6 × 0.239006 ≈ 59.0.
            Generale.ConsumoCalorieOrarie = Generale.PotenzaLavoroBaricentro * 3.6 * 0.239006; //W*Kj/Wh*kj/kcal
 
        }

        /// <summary>
        /// A caching wrapper. It returns at once if the exam already holds all three results, then
        /// tries the patient/exam cache, and only computes when both miss. It then writes the
        /// results to both places.
        /// </summary>
        public static void CalcolaDatiStatisticiEsame(ValbeFen.Entita.Esame e)
        {
            // An exam that already carries results is returned untouched, even if the cache has
            // since been emptied.
            if (e.DatiEsame != null && e.DatiEsameSx != null && e.DatiEsameDx != null)
                return; //già calcolati

            DatiStatisticiEsame[] DicData;
            Dictionary<int, DatiStatisticiEsame[]> DicEsame;
            //controllo se è già stato calcolato
            if (DicEsami.ContainsKey(e.IDPAZIENTE))
            {
                DicEsame = DicEsami[e.IDPAZIENTE];
                if (DicEsame.ContainsKey(e.IDESAME))
                {
                    DicData = DicEsame[e.IDESAME];
                     
                    e.DatiEsame = DicData[0];
                    e.DatiEsameSx = DicData[1];
                    e.DatiEsameDx = DicData[2];
                }
            }
            else
            {
                // A null value marks that the patient has no entry yet, so one is created after
                // the calculation.
                DicEsame = null; 

            }
            // A cache hit has filled all three results, so the code only goes on to compute on a
            // miss.
            if (e.DatiEsame != null && e.DatiEsameSx != null && e.DatiEsameDx != null)
                return; //già calcolati               

             

            DatiStatisticiEsame General = null;
            DatiStatisticiEsame Right = null;
            DatiStatisticiEsame Left = null;
            

            // The out parameters map Sinistro to Left and Destro to Right, which matches the array
            // order {General, Left, Right} used for reads at indices 1 and 2.
            CalcolaDatiStatisticiEsame(e, out General,out Left, out Right);

            e.DatiEsame = General;
            e.DatiEsameSx = Left;
            e.DatiEsameDx = Right;

            DicData = new DatiStatisticiEsame[3] { General, Left, Right };

            if (DicEsame == null)
            {
                DicEsame = new Dictionary<int, DatiStatisticiEsame[]>();
                DicEsami.Add(e.IDPAZIENTE, DicEsame);
            }
            // Dictionary.Add is reached only after a miss for this exam, so the key is not already
            // present.
            DicEsame.Add(e.IDESAME, DicData);

        }

        /// <summary>
        /// Replaces the whole cache, so the next call for a previously cached exam recomputes it,
        /// unless the exam object already holds its results.
        /// </summary>
        public static void SvuotaCache()
        {
            DicEsami = new Dictionary<int, Dictionary<int, DatiStatisticiEsame[]>>();
        }
        #endregion function

       
    }
}
