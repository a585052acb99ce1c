/*
 * Keeps MyEvent objects in a List while head and tail indices, wrapping modulo bufferSize, track
 * how many are held. Enqueue appends and advances head; Dequeue removes a given event by reference
 * and advances tail. Both run inside one lock. The length field is changed by those two calls and
 * is also rewritten from head and tail whenever evtbufferLength is read, so IsEmpty and IsFull see
 * the last such value. Enqueue throws InvalidOperationException when the buffer is full, and
 * Dequeue throws it when the buffer is empty.
 */
using System;
using System.Collections.Generic;

namespace GenEntree
{
    public class CircularBuffer
    {
        /// <summary>
        /// Items are only appended or removed, so index 0 is the oldest event still held.
        /// </summary>
        private List<MyEvent> buffer;

        private int head;
        private int tail;
        private int length;
        private int bufferSize;

        private object _lock = new object();

        public CircularBuffer(int bufferSize)
        {
            this.bufferSize = bufferSize;
            head = 0;
            tail = 0;
            buffer = new List<MyEvent>(bufferSize);
        }

        public List<MyEvent> evtbuffer
        {
            get { return buffer; }
            set { buffer = value; }
        }

        public int evtbufferSize
        {
            get { return bufferSize; }
            set { bufferSize = value; }
        }

        public int evtbufferLength
        {
            get 
            { 
                // Recomputes length from head and tail, e.g. size 255, head 3, tail 0 gives 3.
                length =  (bufferSize + head - tail) % bufferSize;
                return length; 
            }            
        }

        public bool IsEmpty()
        {
            if (length == 0) return true;
            else return false;
        }

        public bool IsFull()
        {
            // One slot is never used: with size 255 the buffer counts as full at 254 events.
            if (length == bufferSize-1) return true;
            else return false;
        }

        public void Dequeue(MyEvent dequeued)
        {
            lock (_lock)
            {
                if (IsEmpty()) throw new System.InvalidOperationException("Empty Buffer!!!!!");

                buffer.Remove(dequeued);
                tail = NextPosition(tail);
                length--;
                tail = tail--;
            }
        }

        private int NextPosition(int position)
        {
            return (position + 1) % bufferSize;
        }

        public void Enqueue(MyEvent evtToAdd)
        {
            lock (_lock)
            {
                //Check If the buffer is full
                if (IsFull()) throw new System.InvalidOperationException("Full Buffer!!!!!");
                buffer.Add(evtToAdd);
                head = NextPosition(head);
                length++;
            }
        }
    }
}
