/*
 * Property contract for one exam's statistics: per-axis values with minimum and maximum, variance
 * and standard deviation, velocity variance overall and for six segments (S1 to S3, D1 to D3),
 * area, length, shape ratio, mean weighing, work and hourly calorie estimates, and a flag for
 * invalid weighings.
 */
namespace ValbeFen.Entita
{
	public interface IDatiStatisticiEsame
	{
		double BxCentrato { get; set; }
		double ByCentrato { get; set; }
		double Bx { get; set; }
		double By { get; set; }
		double Bxmin { get; set; }
		double Bymin { get; set; }
		double Bxmax { get; set; }
		double Bymax { get; set; }

		double VarianzaX { get; set; }
		double VarianzaY { get; set; }

		double ScartoQuadraticoMedioX { get; set; }
		double ScartoQuadraticoMedioY { get; set; }

		double V { get; set; }
		double Vx { get; set; }
		double Vy { get; set; }

		double VarianzaVelocita { get; set; }
		double SqmVelocita { get; set; }

		double Area { get; set; }
		double Lunghezza { get; set; }

		Pesata PesoMedio { get; set;}

		double RapportodiForma { get; set; }

		double VarianzaVelocitaS1 { get; set; }
		double VarianzaVelocitaS2 { get; set; }
		double VarianzaVelocitaS3 { get; set; }
		double VarianzaVelocitaD1 { get; set; }
		double VarianzaVelocitaD2 { get; set; }
		double VarianzaVelocitaD3 { get; set; }

		double PotenzaLavoroBaricentro { get; set; }
		double ConsumoCalorieOrarie { get; set; }

		/// <summary>
		/// The only get-only member, so callers can read it but never assign it.
		/// </summary>
		double RapportoLunghezzaArea { get;  }

		bool HasPesateInvalide { get; set; }
	}
}
