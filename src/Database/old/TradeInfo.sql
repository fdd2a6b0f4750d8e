-- Old table layout: the items and receipt totals of the I15 scales.
create table if not exists tradeinfo_i15 (
    c_flow_no text primary key,
    c_date text,
    c_time text,
    c_scale_no integer,
    c_plu_no integer,
    c_article_name text,
    c_article_no text,
    c_weight integer,
    c_quantity integer,
    c_unit_price real,
    c_old_price real,
    c_total_price real,
    c_operator_no integer,
    c_sell_type integer,
    c_plu_type integer,
    c_paper_type integer,
    c_oper_type integer,
    c_to_shop_no integer,
    c_hash text,
    c_flag integer
);
