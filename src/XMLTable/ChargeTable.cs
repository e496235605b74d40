namespace XMLTable
{
    using System;
    using UnityEngine;
    using FenbeNia;

    public class ChargeTable
    {
        public ChargeTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }                // 충전 인덱스(0~5)
        public virtual int chargeType { get; set; }         // 충전리소스 타입(WealthInfo.Type)
        public virtual string chargeValue { get; set; }     // 충전량
        /// <summary>
        /// Parses as int before widening to long, so a charge above int.MaxValue or a non-numeric
        /// string throws FormatException or OverflowException.
        /// </summary>
        public virtual WealthInfo ChargeInfo { get { return new WealthInfo(this.chargeType, int.Parse(this.chargeValue)); } }
        public virtual string chargeDisplay { get; set; }   // 충전량 표시용

        public virtual int priceType { get; set; }          // 가격리소스 타입(WealthInfo.Type or Constants.OTHER) 
        public virtual string priceValue { get; set; }      // 가격
        /// <summary>
        /// Same int parse as ChargeInfo; priceValue must fit in an int even though WealthInfo takes
        /// a long.
        /// </summary>
        public virtual WealthInfo PriceInfo { get { return new WealthInfo(this.priceType, int.Parse(this.priceValue)); } }
        public virtual string priceDisplay { get; set; }    // 가격 표시용

        public virtual string SKU { get; set; }             // SKU
        public virtual string desc0 { get; set; }           // 구매시 팝업창에 뜰 문구(1~3번째 줄)
        public virtual string desc1 { get; set; }           // 구매시 팝업창에 뜰 문구(4~5번째 줄)
        /// <summary>
        /// Builds a new two-element array on each read; writing into it does not change desc0 or
        /// desc1.
        /// </summary>
        public virtual string[] Desc { get { return new string[] { this.desc0, this.desc1 }; } }
        public virtual string puMent { get; set; }          // 구매하기 팝업 문구
        public virtual string imgName { get; set; }         // SKU 이미지명
    }

}
