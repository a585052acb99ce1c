using System;

namespace GenEntree
{
    /// <summary>
    /// One event kept as strings: name, presence, value type, value and time since the last
    /// occurrence.
    /// </summary>
    public class MyEvent
    {
        
        #region Variables

        string name;        //Nom ou identifiant de l'évènement
        string presenceValue; //occurence de l'évènement 
        string typeValue; //type de la valeur de l'événement 
        string valeur;    //valeur de l'événement
        string elapsedTime; //tems écoulé depuis la dernière occurrence de l'évènement
        #endregion

        public MyEvent()
        {
        }

        public MyEvent(string name, string presenceValue, string typeValue, string valeur, string elapsedTime)
        {
            this.name = name;
            this.presenceValue = presenceValue;
            this.typeValue = typeValue;
            this.valeur = valeur;
            this.elapsedTime = elapsedTime;
        }

        /// <summary>
        /// The order (name, type, value, presence) differs from the 5-argument constructor, so
        /// callers must match it.
        /// </summary>
        public MyEvent(string name, string typeValue, string valeur, string presenceValue)
        {
            this.name = name;
            this.presenceValue = presenceValue;
            this.typeValue = typeValue;
            this.valeur = valeur;
            
        }
        /// <summary>
        /// Presence, type and elapsed time stay null; used for the averaged event.
        /// </summary>
        public MyEvent(string name, string valeur)
        {
            this.name = name;
            this.valeur = valeur;
        }

        //Proprieté Nom de l'évènement
        public string nameEvt
        {
            get { return name; }
            set { name = value; }
        }

        #region Properties

        //Proprieté Presence de l'évènement 
        public string valPresenceEvt
        {
            get { return presenceValue; }
            set
            {
                // Assigns only on change; the stored value ends up the same either way.
                if (value != presenceValue)
                {
                    presenceValue = value;                    
                }
            }
        }

        //Proprieté Type de la valeur de l'évènement
        public string evTypeValue
        {
            get { return typeValue; }
            set
            {
                typeValue = value;                
            }
        }

        //Proprieté Valeur de l'évènement
        public string evtValeur
        {
            get { return valeur; }
            set
            {
                valeur = value;
            }
        }

        //Proprieté tems écoulé depuis la dernière occurrence
        public string evtElapsedTime
        {
            get { return elapsedTime; }
            set { elapsedTime = value; }
        }

        #endregion
    }
}
