namespace VPModel
{
    using System.Collections;

    public class Action
    {
        private EType type;

        private Lesson lesson;

        private ArrayList fannMarkets = new ArrayList();

        public enum EType
        {
            None,
            Startup,
            Examine,
            Train,
            Test,
            CreateIntermarkets,
            Script
        };

        public Action()
        {
        }

        public EType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        public ArrayList FannMarkets
        {
            get
            {
                return this.fannMarkets;
            }

            set
            {
                this.fannMarkets = value;
            }
        }

        public Lesson Lesson
        {
            get
            {
                return this.lesson;
            }

            set
            {
                this.lesson = value;
            }
        }
    }
}
