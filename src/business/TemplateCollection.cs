using System;
using System.Collections;
using System.Collections.Generic;

using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{

    /// <summary>
    /// Coleção que serve para armazenar parâmetro de envio de dados.
    /// Primordial para esse tipo a adição de itens.
    /// Size Max = 10;
    /// Toda mensagem tem um Id e os Ids válidos são de 0 a 9.
    /// </summary>
    [Guid("580074E5-6B1C-420a-BB83-0F9D060BFA86")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TemplateCollection :
        IEnumerable
    {

        /// <summary>
        /// This list holds at most 10 items, enforced only by Add.
        /// </summary>
        private List<Template> myList = new List<Template>();

        #region IEnumerable Members

        /// <summary>
        /// Responsável por adicionar um item na Collection
        /// </summary>
        /// <param name="myTemplate"></param>
        public void Add(Template myTemplate)
        {
            // The eleventh Add throws and leaves the list unchanged. Null and duplicate templates
            // are accepted, and each counts toward the limit.
            if (this.myList.Count >= 10)
            {
                throw new System.IndexOutOfRangeException("Index range 0 to 9 ");
            }
            this.myList.Add(myTemplate);
        }

        /// <summary>
        /// Obtém o número de registros adicionados na coleção.
        /// </summary>
        /// <returns>Retorna o número de registros adicioandos .</returns>        
        public int Count()
        {
            return this.myList.Count;
        }

        /// <summary>
        /// Remove um item da coleção
        /// </summary>
        /// <param name="myTemplate"></param>
        public void Remove(Template myTemplate)
        {
            // This removes only the first equal item. An item that is absent is ignored without
            // error.
            this.myList.Remove(myTemplate);
        }


        /// <summary>
        /// Remove todos os items da collection
        /// </summary>
        public void Clear()
        {
            this.myList.Clear();
        }

        /// <summary>
        /// This is an explicit implementation, reached through IEnumerable. Changing the list
        /// during enumeration throws InvalidOperationException.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.myList.GetEnumerator();
        }

        #endregion
    }
}
