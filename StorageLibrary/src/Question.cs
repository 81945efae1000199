/*
 * Holds one multiple-choice question: its text, one correct answer and three wrong answers.
 */
namespace StorageLibrary { 
    public class Question
    {
        public string text;
        public string correctAnswer;
        public string wrongAnswer1;
        public string wrongAnswer2;
        public string wrongAnswer3;
    }
}
