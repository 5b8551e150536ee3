using org.pelravio.brividex.watchComm.api;
using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.impl
{
	internal class GenericRemoveItemCardList : AbstractMessage
	{
		
		private int GENERIC_REMOVE_ITEM_CARD_LIST_SIZE = 10;
		
		private long code;

		public long Code
		{
			get { return code; }
			set { code = value; }
		}
		
		public GenericRemoveItemCardList(long codeCard):base (MessageType.RemoveItemCardList)
		{
            code = codeCard;
            
		}

        //Esta instância é necessária para a exportação para .Net
        public GenericRemoveItemCardList() : base(MessageType.RemoveItemCardList)
        {

        }

        /// <summary>
		/// Representação do objeto em forma de string
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string info = "Remove Item CardList ";
			
			info += "\nId Card: "+code.ToString();

            return info;
		}
		
		/// <summary>
		/// Responsável por fornecer os dados relativos a mesnagem em forma
		/// de array de bytes
		/// </summary>
		/// <returns> Array de Bytes com os dados da mensagem</returns>
		public override byte[] GetData()
		{
            // prepara buffer (nao usar valores negativos)
            byte[] data = new byte[GENERIC_REMOVE_ITEM_CARD_LIST_SIZE];

            byte[] id = Util.Int64ToBCD(code);
            Array.Reverse(id);

			/* joga as informacoes no buffer */
            byte index = 0;
            for (int i = GENERIC_REMOVE_ITEM_CARD_LIST_SIZE - id.Length; i < GENERIC_REMOVE_ITEM_CARD_LIST_SIZE; i++)
            {
                if (id.Length > index)
                {
                    data[i] = id[index];
                }
                else
                {
                    data[i] = (byte)' ';
                }

                index++;
            }

            return data;  
		}

		/// <summary>
		/// Fornece o tamanho da mensagem
		/// </summary>
		/// <returns> Inteiro com o tamanho da mensagem</returns>
		public override int GetSize()
		{
			return GENERIC_REMOVE_ITEM_CARD_LIST_SIZE;
		}
    }
}
