using System;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8C727E63-580D-4d5c-B2DE-A49CF67BEDD7")]
    public class AlarmRings
	{
        /// <summary>
        /// Tipo do sinal
        /// </summary>
        public enum TypeAlarm{
            /// <summary>
            /// Sinal interno
            /// </summary>
            Inside		            = 0,

            /// <summary>
            /// Sinal externo
            /// </summary>
            Outside		            = 1
        }

        /// <summary>
        /// Dia que o sinal será ativado
        /// </summary>
        public enum TypeRinging
        {
            /// <summary>
            /// Sinal desativado
            /// </summary>
            NoRing = 0,

            /// <summary>
            /// Sinal ativado
            /// </summary>
            Ring = 1
        }

        /// <summary>
        /// This holds the time with every colon removed, as left by the TimeAlarm setter.
        /// </summary>
        private string _timeAlarm;
        private byte _duration;
        private byte _id;
        /// <summary>
        /// The enum default is 0, so each day and the holiday start as NoRing. A new alarm rings on
        /// no day until one is set.
        /// </summary>
        private TypeRinging _ringSunday;
        private TypeRinging _ringMonday;
        private TypeRinging _ringTuesday;
        private TypeRinging _ringWednesday;
        private TypeRinging _ringThursday;
        private TypeRinging _ringFriday;
        private TypeRinging _ringSaturday;
        private TypeRinging _ringHoliday;
        /// <summary>
        /// This starts as Inside (0) until it is assigned.
        /// </summary>
        private TypeAlarm _typeRing;

        /// <summary>
        /// Ativa ou desativa interno ou externo
        /// </summary>
        public TypeAlarm TypeRing
        {
            set { _typeRing = value; }
            get { return _typeRing; }
        }

        /// <summary>
        /// Id do sinal
        /// </summary>
        public byte Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// Horário do sinal
        /// </summary>
        public String TimeAlarm
        {
            // Every colon is removed, so "08:30" is stored and returned as "0830". The format is
            // not checked, so "8:3" becomes "83". A null value throws from Replace before the
            // field is touched.
            set { value = value.Replace(":", ""); _timeAlarm = value; }
            get { return _timeAlarm; }
        }

        /// <summary>
        /// Duração do sinal
        /// </summary>
        public byte Duration
        {
            // A byte, so values are limited to 0 to 255.
            set { _duration = value; }
            get { return _duration; }
        }

        /// <summary>
        /// Ativa ou desativa sinal do domingo
        /// </summary>
        public TypeRinging RingSunday
        {
            set { _ringSunday = value; }
            get { return _ringSunday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal da segunda
        /// </summary>
        public TypeRinging RingMonday
        {
            set { _ringMonday = value; }
            get { return _ringMonday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal da terça
        /// </summary>
        public TypeRinging RingTuesday
        {
            set { _ringTuesday = value; }
            get { return _ringTuesday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal da quarta
        /// </summary>
        public TypeRinging RingWednesday
        {
            set { _ringWednesday = value; }
            get { return _ringWednesday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal da quinta
        /// </summary>
        public TypeRinging RingThursday
        {
            set { _ringThursday = value; }
            get { return _ringThursday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal da sexta
        /// </summary>
        public TypeRinging RingFriday
        {
            set { _ringFriday = value; }
            get { return _ringFriday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal do sábado
        /// </summary>
        public TypeRinging RingSaturday
        {
            set { _ringSaturday = value; }
            get { return _ringSaturday; }
        }

        /// <summary>
        /// Ativa ou desativa sinal do feriado
        /// </summary>
        public TypeRinging RingHoliday
        {
            set { _ringHoliday = value; }
            get { return _ringHoliday; }
        }
    }
}
