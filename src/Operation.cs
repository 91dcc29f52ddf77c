using System;

namespace MetaLanguage
{
    //Структура используется для хранения информации о добавленных в файл функциях
    [Serializable]
    public class Operation
    {
        //Имя файла, в котором находится функция
        private string _FileName;

        //Имя функции в файле    //Не используется, т.к. все дата-модели компиляционые и в каждом файле компилируется одна функция с именем "Process"
        private string _Name;

        //Показывает, будет ли эта операция наследоваться наследниками данной таблицы
        bool _Inheritable = false;
        /// <summary>
        /// Whether this operation is inherited by descendants of the table; false unless set.
        /// </summary>
        public bool Inheritable
        {
            get { return _Inheritable; }
            set { _Inheritable = value; }
        }
    }
}
