/*
 * Contract for driving connected hardware: connection and status queries, stopping or cancelling
 * an exam, playback of a recorded exam, and disposal through IDisposable. RecInCorso is its only
 * property and is read-only.
 */
using System;
using ValbeFen.Entita;

namespace ValbeFen.Interfaces
{
	public interface IGestioneHardware : IDisposable
	{
		void AnnullaEsecuzioneEsame();
        void ApplicationIsClosing();
        void CheckErroriComunicazione();
		void DisconnettiHardware();
		void FermaEsecuzioneEsame();
		void FermaEsecuzioneEsameOk();
		bool IsHardwareConnesso();
		bool IsHardwareInComunicazione();
		bool IsHardwareInizializzato();
        bool IsHardwarePairing();
        void PlayerClose();
		void PlayerPause();
        void PlayerPlay();
		void PlayerReset();
		void PlayerStampaPesata(IPesata p);
		void PlayEsame(IEsame es);
		void PlaySetupEsame(IEsame es);
		void ResetLettura();
		
		bool RecInCorso { get; }
	}
}
