// Stand-in for the Google Play In-App Review plug-in (Google.Play.Review): a review prompt has no store to ask, so
// requesting the flow succeeds at once and launching it logs the prompt. The operations are finished when made;
// a coroutine may still yield them.
using System.Collections;
using UnityEngine;

namespace Google.Play.Review
{
    public enum ReviewErrorCode
    {
        NoError = 0,
    }

    public class PlayReviewInfo
    {
    }

    public class PlayAsyncOperation<TResult, TError> : IEnumerator
    {
        private readonly TResult result;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            this.result = result;
            Error = error;
        }

        public bool IsDone => true;

        public TError Error { get; }

        public TResult GetResult()
        {
            return result;
        }

        object IEnumerator.Current => null;

        bool IEnumerator.MoveNext()
        {
            return !IsDone;
        }

        void IEnumerator.Reset()
        {
        }
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("Play Review: review prompt shown");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }

    /// <summary>The result of an operation that returns nothing.</summary>
    public class VoidResult
    {
    }
}
